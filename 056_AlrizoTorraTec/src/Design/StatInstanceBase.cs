/*
 * An abstract design-time node that describes a statistics collector: a row type name, timing,
 * duration and row-keeping settings, a list of columns, a list of views, and a fixed set of
 * event-handler child nodes. GetEventMethod builds the handler signature each event kind expects,
 * with sheet and row types derived from RowType through IDataMetaService. Update merges a freshly
 * converted column list into the existing columns and view keys, carrying over per-column settings
 * and following an optional old-to-new name map. When initialization ends, RowType is qualified
 * and the event children are rebuilt, keeping the methods of previously loaded handlers with the
 * same names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using Alrizo.Simulation.Engine;
using Alrizo.Task.Execution.Design;
using Alrizo.Task.Execution.Design.Extension;
using Alrizo.TorraTec.Simulation;
using Alrizo.Task.Execution.Design.CodeEditing;
using Alrizo.Task.Execution.Design.Projects;
using Alrizo.TorraTec.StatModel;
using Alrizo.DataActions.Metadata;

namespace Alrizo.TorraTec.Design
{
    [Serializable]
    [DataContract]
    public abstract class StatInstanceBase : FENode, IStatInstance, ISupportInitialize, IFDefinitionNodeHolderProvider
    {
        /// <summary>
        /// Casts Parent directly, so a parent of any other type throws InvalidCastException.
        /// </summary>
        public FCustomEntry Entry => (FCustomEntry)Parent;

        /// <summary>
        /// May be bare or dotted; Validate rejects null or empty, and OnEndInit prefixes a bare
        /// name with "output.".
        /// </summary>
        [DataMember]
        public string RowType { get; set; }

        [DataMember]
        [CodeUse]
        [DefaultValue(typeof(Time), "0")]
        public Time Duration { get; set; }

        [DataMember]
        [CodeUse]
        public CalendarEventAt Timing { get; set; }

        [DataMember]
        [CodeUse]
        [DefaultValue(false)]
        public bool KeepRows { get; set; }

        /// <summary>
        /// Exposes the backing list itself, so edits made through it change the stored columns;
        /// UpdateColumns clears and refills this same list.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public IList<StatColumnInfo> Columns => columns;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public IList<StatViewInfo> Views => views;

        /// <summary>
        /// A locked node cannot be deleted, and the lock can only be set from inside this assembly.
        /// </summary>
        public override bool CanDelete => !Locked;

        public override bool CanEditProperties => true;

        public override bool CanOpen => true;

        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Locked { get; internal set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object Tag { get; set; }

        [DataMember]
        List<StatColumnInfo> columns = new List<StatColumnInfo>();

        [DataMember]
        List<StatViewInfo> views = new List<StatViewInfo>();

        /// <summary>
        /// Only this constructor builds the default event children; the parameterless one leaves
        /// them to OnEndInit, which rebuilds them after loading.
        /// </summary>
        public StatInstanceBase(string name)
            : base(name, null)
        {
            Init();
            InitChildren();
        }

        protected StatInstanceBase()
            : base(null, null)
        {
            Init();
        }

        /// <summary>
        /// Runs from both constructors, before any children are added.
        /// </summary>
        protected virtual void Init()
        {
            SetAsContainer();
        }

        /// <inheritdoc/>
        public virtual bool Validate()
        {
            // RowType is the only value checked here; columns, views and handlers do not affect
            // the result.
            if (string.IsNullOrEmpty(RowType))
            {
                return false;
            }
            return true;
        }

        protected ITypeInfo CreateSheetType(IServiceProvider serviceProvider)
        {
            // The sheet type is the generic StatSheet closed over the row type built from RowType.
            return new CTypeInfo(typeof(StatSheet<>), CreateRowType(serviceProvider));
        }

        protected ITypeInfo CreateRowType(IServiceProvider serviceProvider)
        {
            // Needs an IDataMetaService from the provider; it splits RowType into the local name
            // and namespace of the generated row type.
            var ds = serviceProvider.GetService<IDataMetaService>();
            return new CTypeInfo(ds.ToLocalName(RowType), ds.GetNameSpace(RowType));
        }

        protected ITypeInfo CreateSimEntityType()
        {
            return new CTypeInfo("ISimEntity", "Alrizo.Simulation.Engine");
        }

        private ITypeInfo CreateAoEqpType()
        {
            return new CTypeInfo("ActiveObject", "Alrizo.Simulation.Engine");
        }

        private ITypeInfo CreateLoadingStatesType()
        {
            return new CTypeInfo("LoadingStates", "Alrizo.TorraTec.Simulation");
        }

        /// <summary>
        /// Builds an unnamed method signature for one event kind; sheet-level events take only the
        /// sheet, entity events add the entity, and the equipment kinds add the ActiveObject and
        /// LoadingStates types. Any value not handled by the switch yields null.
        /// </summary>
        public IMethodInfo GetEventMethod(IServiceProvider serviceProvider, string name, StatEventFor sevt)
        {
            switch (sevt)
            {
                case StatEventFor.Entity:
                    return new CMethodInfo("", CTypeInfo.Void, "", new IParameterInfo[]
                        {
                            new CParameterInfo("sheet", CreateSheetType(serviceProvider)),
                            new CParameterInfo("entity", CreateSimEntityType())
                        });
                case StatEventFor.EntityFilter:
                    return new CMethodInfo("", CTypeInfo.Create(typeof(bool)), "",
                        new IParameterInfo[]
                        {
                            new CParameterInfo("sheet", CreateSheetType(serviceProvider)),
                            new CParameterInfo("entity", CreateSimEntityType())
                        });
                case StatEventFor.EntityRowAction:
                    return new CMethodInfo("", CTypeInfo.Void, "", new IParameterInfo[]
                        {
                            new CParameterInfo("sheet", CreateSheetType(serviceProvider)),
                            new CParameterInfo("entity", CreateSimEntityType()),
                            new CParameterInfo("row", CreateRowType(serviceProvider))
                        });
                case StatEventFor.EntityRowFunc:
                    var parameters = new List<IParameterInfo>();
                    parameters.Add(new CParameterInfo("sheet", CreateSheetType(serviceProvider)));
                    parameters.Add(new CParameterInfo("entity", CreateSimEntityType()));
                    // Moving statistics get an extra bool isTrackIn parameter, so their row
                    // function signature differs from the other subtypes.
                    if (this is Alrizo.TorraTec.Design.Statistics.MovingStatInstance)
                        parameters.Add(new CParameterInfo("isTrackIn", CTypeInfo.Create(typeof(bool))));
                    return new CMethodInfo("", CreateRowType(serviceProvider), "", parameters.ToArray());
                case StatEventFor.Equipment:
                    return new CMethodInfo("", CTypeInfo.Void, "", new IParameterInfo[]
                        {
                            new CParameterInfo("sheet", CreateSheetType(serviceProvider)),
                            new CParameterInfo("entity", CreateSimEntityType()),
                            new CParameterInfo("aeqp", CreateAoEqpType()),
                            new CParameterInfo("state", CreateLoadingStatesType())
                        });
                case StatEventFor.EqpFilter:
                    return new CMethodInfo("", CTypeInfo.Create(typeof(bool)), "",
                        new IParameterInfo[]
                        {
                            new CParameterInfo("sheet", CreateSheetType(serviceProvider)),
                            new CParameterInfo("entity", CreateSimEntityType()),
                            new CParameterInfo("aeqp", CreateAoEqpType()),
                            new CParameterInfo("state", CreateLoadingStatesType())
                        });
                case StatEventFor.EqpRowAction:
                    // Unlike the other equipment kinds, the row action and row getter take no
                    // entity but receive the current DateTime.
                    return new CMethodInfo("", CTypeInfo.Void, "", new IParameterInfo[]
                        {
                            new CParameterInfo("sheet", CreateSheetType(serviceProvider)),
                            new CParameterInfo("aeqp", CreateAoEqpType()),
                            new CParameterInfo("now", CTypeInfo.Create(typeof(DateTime))),
                            new CParameterInfo("row", CreateRowType(serviceProvider))
                        });
                case StatEventFor.EqpGetRow:
                    return new CMethodInfo("", CreateRowType(serviceProvider), "", new IParameterInfo[]
                        {
                            new CParameterInfo("sheet", CreateSheetType(serviceProvider)),
                            new CParameterInfo("aeqp", CreateAoEqpType()),
                            new CParameterInfo("index", CTypeInfo.Create(typeof(int))),
                            new CParameterInfo("now", CTypeInfo.Create(typeof(DateTime)))
                        });
                case StatEventFor.Sheet:
                    return new CMethodInfo("", CTypeInfo.Void, "", new IParameterInfo[]
                        {
                            new CParameterInfo("sheet", CreateSheetType(serviceProvider))
                        });
            }
            return null;
        }

        /// <summary>
        /// Lists only the children that are event nodes, skipping any other child type.
        /// </summary>
        internal IEnumerable<StatEventNode> EventNodes => Children.OfType<StatEventNode>();

        /// <summary>
        /// Hook that lets subtypes turn metadata into columns in their own way before the merge.
        /// </summary>
        protected virtual List<StatColumnInfo> Convert(DataMetaInfo meta)
        {
            return StatColumnInfo.Convert(meta);
        }

        public virtual void Update(DataMetaInfo meta, IDictionary<string, string> map)
        {
            var list = Convert(meta);
            Update(list, map);
        }

        /// <summary>
        /// A null list is treated as empty, so only kept manual columns survive. ToDictionary
        /// throws if two new columns share a name.
        /// </summary>
        public virtual void Update(IList<StatColumnInfo> list, IDictionary<string, string> map = null)
        {
            if (list == null) list = new List<StatColumnInfo>();
            var dict = list.ToDictionary(c => c.ColumnName);
            UpdateColumns(list, dict, map);
            UpdateViews(list, dict, map);
        }

        /// <summary>
        /// Each existing column's name is passed through the map and looked up among the new
        /// columns; a match receives the old settings, while an unmatched AutoColumn is dropped and
        /// an unmatched manual column is appended to the list and dictionary so UpdateViews still
        /// sees it. For example, old columns A (auto) and B (manual), map A to A2, and new list A2,
        /// C give A2 (with A's settings), C, B.
        /// </summary>
        protected virtual void UpdateColumns(IList<StatColumnInfo> list, IDictionary<string, StatColumnInfo> dict, IDictionary<string, string> map)
        {
            for (var i = 0; i < Columns.Count; i++)
            {
                var old = Columns[i];
                var n = old.ColumnName;
                if (map != null && map.ContainsKey(n))
                {
                    n = map[n];
                }

                StatColumnInfo info;
                // The null check covers a map entry whose new name is null, which then counts as
                // unmatched.
                if (n != null && dict.TryGetValue(n, out info))
                {
                    UpdateColumn(info, old);
                }
                else if (!old.AutoColumn)
                {
                    list.Add(old);
                    dict[old.ColumnName] = old;
                }
            }

            // Replaces the columns in the order of the new list, with kept manual columns at the
            // end.
            Columns.Clear();
            list.ForEach(c => Columns.Add(c));
        }

        /// <summary>
        /// Only the aggregate type and packing flag carry over; everything else comes from the new
        /// column.
        /// </summary>
        protected virtual void UpdateColumn(StatColumnInfo info, StatColumnInfo old)
        {
            info.AggregateType = old.AggregateType;
            info.IsPacking = old.IsPacking;
        }

        /// <summary>
        /// Mapped keys are renamed without checking that the new name exists, and unmapped keys
        /// with no column in the dictionary are removed.
        /// </summary>
        protected virtual void UpdateViews(IList<StatColumnInfo> list, IDictionary<string, StatColumnInfo> dict, IDictionary<string, string> map)
        {
            for (var i = 0; i < Views.Count; i++)
            {
                var vi = Views[i];
                for (var ki = 0; ki < vi.Keys.Count; ki++)
                {
                    var k = vi.Keys[ki];
                    if (map != null && map.ContainsKey(k))
                    {
                        vi.Keys[ki] = map[k];
                    }
                    else if (!dict.ContainsKey(k))
                    {
                        // Stepping ki back keeps the loop on the item that moved into this slot;
                        // for keys A, X, B with no X column, X is removed and B is still checked.
                        vi.Keys.RemoveAt(ki--);
                    }
                }
            }
        }

        /// <summary>
        /// Clears all children and adds seventeen event nodes: four sheet events, one row
        /// initializer, eleven entity events and one equipment state change.
        /// </summary>
        protected virtual void InitChildren()
        {
            Children.Clear();
            AddChild(new StatEventNode("InitializeStat", StatEventFor.Sheet), true);
            AddChild(new StatEventNode("OnRolling", StatEventFor.Sheet), true);
            AddChild(new StatEventNode("OnWriteOutput", StatEventFor.Sheet), true);
            AddChild(new StatEventNode("OnWrap", StatEventFor.Sheet), true);
            AddChild(new StatEventNode("InitializeRow", StatEventFor.EntityRowAction), true);
            AddChild(new StatEventNode("TransferIn", StatEventFor.Entity), true);
            AddChild(new StatEventNode("TransferOut", StatEventFor.Entity), true);
            AddChild(new StatEventNode("HoldIn", StatEventFor.Entity), true);
            AddChild(new StatEventNode("HoldOut", StatEventFor.Entity), true);
            AddChild(new StatEventNode("DispatchIn", StatEventFor.Entity), true);
            AddChild(new StatEventNode("DispatchOut", StatEventFor.Entity), true);
            AddChild(new StatEventNode("CancelWait", StatEventFor.Entity), true);
            AddChild(new StatEventNode("TrackIn", StatEventFor.Entity), true);
            AddChild(new StatEventNode("TrackOut", StatEventFor.Entity), true);
            AddChild(new StatEventNode("OutWaitIn", StatEventFor.Entity), true);
            AddChild(new StatEventNode("OutWaitOut", StatEventFor.Entity), true);
            AddChild(new StatEventNode("StateChanged", StatEventFor.Equipment), true);
        }

        protected virtual void OnEndInit()
        {
            // A bare name such as Lot becomes output.Lot; names that already contain a dot stay as
            // they are.
            if (RowType != null && !RowType.Contains('.'))
            {
                RowType = "output." + RowType;
            }
            // Snapshots the loaded handlers by name before they are replaced; duplicate names make
            // ToDictionary throw.
            var old = Children.OfType<StatEventNode>().ToDictionary(s => s.Name);
            InitChildren();
            foreach (StatEventNode s in Children)
            {
                StatEventNode o;
                // A loaded handler whose name is not in the rebuilt set is discarded along with
                // its method.
                if (s != null && old.TryGetValue(s.Name, out o))
                {
                    s.Method = o.Method;
                    // Clears the method on the old node so that only the new node holds it.
                    o.Method = null;
                }
            }
        }

        /// <summary>
        /// Nothing happens at the start; all fix-up work runs in EndInit.
        /// </summary>
        void ISupportInitialize.BeginInit()
        {

        }

        void ISupportInitialize.EndInit()
        {
            // Fires after deserialization or designer loading, which is when RowType and the saved
            // handlers are reconciled.
            OnEndInit();
        }

        IEnumerable<IFDefinitionNodeHolder> IFDefinitionNodeHolderProvider.GetDefinitionNodeHolders()
        {
            // The event nodes serve as this node's definition node holders.
            return Children.OfType<StatEventNode>();
        }
    }
}
