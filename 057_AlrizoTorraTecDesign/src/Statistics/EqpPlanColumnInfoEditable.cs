/*
 * Wraps a statistics column as an editable adapter that remembers the column name at the last
 * reset and flags any property change, so callers can ask whether the column was renamed or
 * edited.
 */
using Alrizo.TorraTec.Design.Statistics;
using System.ComponentModel;
namespace Alrizo.TorraTec.Design.Statistics
{
    internal class EqpPlanColumnInfoEditable : Alrizo.Data.EditableAdapters.EditableAdapter<EqpPlanColumnInfo>
    {
        /// <summary>
        /// The cast throws InvalidCastException unless info is an EqpPlanColumnInfo; ResetChanges
        /// then snapshots the starting name.
        /// </summary>
        public EqpPlanColumnInfoEditable(StatColumnInfo info)
            : base((EqpPlanColumnInfo)info)
        {
            ResetChanges();
        }

        public string OldName { get; set; }

        [Browsable(false)]
        public bool IsDirty { get; private set; }

        protected override void OnPropertyChanged(string propertyName)
        {
            // The flag stays set until ResetChanges clears it.
            IsDirty = true;
            base.OnPropertyChanged(propertyName);
        }
        internal bool IsNameChanged() 
        {
            // A null or empty snapshot counts as a rename, so an unnamed column always reports a
            // change.
            if (string.IsNullOrEmpty(this.OldName))
            {
                return true;
            }
            if (this.OldName != ((StatColumnInfo)this.Instance).ColumnName) 
            {
                return true;
            }
            return false;
        }
        internal bool HasInterestChanging()
        {
           if (this.IsNameChanged()) 
            {
                return true;
            }
            if (this.IsDirty) 
            {
                return true;
            }
            return false;
        }
        internal void ResetChanges()
        {
            OldName = ((StatColumnInfo)Instance).ColumnName;
            IsDirty = false;
        }
    }
}
