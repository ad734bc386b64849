using System;
using System.Collections;
using System.Collections.Generic;

using Alrizo.Collections;
using Alrizo.Text;

using Alrizo.Data;
using Alrizo.Data.Entity;

using Alrizo.Task.Execution;
using Alrizo.Simulation.Engine;
using Alrizo.TorraTec.Simulation;
using System.Linq;
using Alrizo.TorraTec.DataModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics;
using System.Data;

namespace Alrizo.TorraTec.StatModel
{
	/// <summary>
	/// 依照設定產生統計資料的表格樣板 (template)
	/// 產生 ProcessorStatSheet 的設定，包括設計 primary key, view 等。
	/// 設定為唯讀以避免多執行緒時資料不一致。
	/// 因為是產生統計通用 table 的格式，所以全部會以 real 表示，由 DataType 來指出真正的型別
	/// </summary>
	/// <typeparam name="T"></typeparam>
	/// <seealso cref="Alrizo.TorraTec.StatModel.IStatSheetCfg" />
	[Serializable]
	[DebuggerDisplay("StatSheetCfg<{TypeName,nq}>")]
    public class StatSheetCfg<T> : IStatSheetCfg
		where T : class, IEntityObject, new()
	{
		#region IStatSheetGfg

		internal IEntityTable<T> table;
		internal int unboundCount;
		internal List<StatGroup<T>> views;

		List<IStatColumn> columns;			// 包含沒有 bind 到 entity 的欄位
		Dictionary<string, IStatColumn> map;
		IStatColumn[] keys;
		bool isLocked;

		bool monitorEntity;
		bool monitorAeqp;
		Time duration;
		int eventPriority;
		CalendarEventAt timing;
		bool fireAtStart;
		bool keepRows;

		EntityStatHandler<T> transferIn, transferOut;
		EntityStatHandler<T> trackIn, trackOut;
		EntityStatHandler<T> holdIn, holdOut;
		EntityStatHandler<T> cancelWait;
		EntityStatHandler<T> dispatchIn, dispatchOut;
		EntityStatHandler<T> outWaitIn, outWaitOut;
		EquipmentStatHandler<T> stateChanged;
		StatSheetHandler<T> onRolling;
		StatSheetHandler<T> onWrap;
		StatSheetHandler<T> onWriteOutput;

		StatSheetHandler<T> initializeStat;
		EntityStatRowAction<T> initializeEntityRow;
		EquipmentStatRowAction<T> initializeEqpRow;

        /// <summary>
        /// Initializes a new instance of the <see cref="StatSheetCfg{TEntity}"/> class
        /// 僅能建構型別繼承自<see cref="IEntityObject"/>且有 <see cref="ModelEntityAttribute"/> 的定義 (in Models.json)
        /// </summary>
        public StatSheetCfg()
		{
            columns = new List<IStatColumn>();
            map = new Dictionary<string, IStatColumn>(); // column name to column map
            // When a registered implementation type differs from T, the table is built for that
            // type through EntityCast; otherwise a plain EntityTable<T> is used.
            var actual_type = TypeRegistry.Resolve<T>(null);
            if (actual_type != null && actual_type != typeof(T))
            {
                table = EntityCast.CreateTable<T>(actual_type, null);
            }
            else
            {
                table = new EntityTable<T>();
            }
            // Each entity member becomes a bound column named after the member, so bound column
            // names always match member names and GetColumn finds them by that name.
            foreach (var m in table.Members)
            {
                var c = CreateColumn();
                c.ColumnName = m.MemberName;
                c.Member = m;
                columns.Add(c);
                // The map is keyed by column name; AddColumn relies on it to reject a custom
                // column whose name matches an existing column.
                map[c.ColumnName] = c;
            }
        }

		internal virtual StatColumn CreateColumn()
		{
			return new StatColumn();
		}

		/// <summary>
		/// 取得 Stat Sheet 型態名稱. e.g., Lot. 提供給 .ssheet 檔(logger)更名
		/// </summary>
		/// <value>
		/// The type name.
		/// </value>
		internal string TypeName
		{
			get { return typeof(T).Name; }
		}

        /// <summary>
        /// 取得所有欄位。(including unbound columns)
		/// e.g., Product stat sheet will contain additional 'TotalInventory', 'TotalShipped'
        /// </summary>
        public ICollection<IStatColumn> Columns
		{
			get { return columns; }
		}

		/// <summary>
		/// 取得主鍵欄位
		/// </summary>
		public IStatColumn[] Keys
		{
			get {
				// The key array is computed once and cached. SetKey clears this cache, so Keys
				// is rebuilt on the next read after a key flag changes.
				if (keys == null)
					keys = columns.Where(c => c.IsKey).ToArray();
				return keys;
			}
		}

		/// <summary>
		/// 表格產生 row 時，所指定的統計時戳(local time)
		/// 不指定時，會以倒數事件中的 TimeRecorded 為主
		/// 依據觸發行為自帶的時間不同，
		/// </summary>
		/// <value>
		/// The duration.
		/// </value>
		/// <returns></returns>
		/// 若要轉成 <see cref="DateTime" />，請使用 <see cref="Time.ToDateTime(DateTime)" /> 方法.<br />
		public Time Duration
		{
			get { return duration; }
			set { CheckLocked(); duration = value; }
		}

		/// <summary>
		/// 設定觸發事件時間點實際的意義(開始、結束等等)
		/// </summary>
		/// <value>
		/// The timing.
		/// </value>
		/// <remarks>
		/// 對應到 <c>ScheduleEvent.TimeRecorded</c> 的時點為何<br />
		/// stat sheet 的統計結果受此影響。例如統計 entity 的 wip 量，
		/// 另外亦可與 Duration 一併指定，來計算相對於時間之數值。
		/// </remarks>
		public CalendarEventAt Timing
		{
			get { return timing; }
			set { CheckLocked(); timing = value; }
		}

		/// <summary>
		/// 指定相對於其他 listener 的呼叫順序。越小越先執行。
		/// </summary>
		/// <value>
		/// The event prority.
		/// </value>
		public int EventPrority
		{
			get { return eventPriority; }
			set { CheckLocked(); eventPriority = value; }
		}

		/// <summary>
		/// 設定「是否在模擬開始時」記錄統計資料
		/// 通常預設為 true
		/// </summary>
		/// <value>
		/// <c>true</c> if [fire at start]; otherwise, <c>false</c>.
		/// </value>
		public bool FireAtFirst
		{
			get { return fireAtStart; }
			set { CheckLocked(); fireAtStart = value; }
		}

		/// <summary>
		/// 設定 StapSheet 統計資料時，不移除前次階段的 row（設定此參數為 true 時）
		/// 通常是不需要. 但若欄位定義為 key 時，會適用，會把新 row 併到過去的 row 裏
		/// </summary>
		/// <value>
		/// <c>true</c> if [keep rows]; otherwise, <c>false</c>.
		/// </value>
		public bool KeepRows
		{
			get { return keepRows; }
			set { CheckLocked(); keepRows = value; }
		}

		/// <summary>
		/// 加入群聚設定.
		/// 一個表格區隔會使用到 aggregate(GROUP BY) 及 index。「不能變更定義」。
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="columnNames">The column names.</param>
		/// <returns></returns>
		/// <remarks>
		/// 不用考慮 index name 的衝突或 lifecycle。
		/// 完成定義時，只要知道 group name 及 column names 即可取得統計的表格。
		/// </remarks>
		public IStatGroup<T> AddGroup(string name, params string[] columnNames)
        {
			return AddGroup(name, IndexType.BinaryTree, columnNames);
        }

        /// <summary>
        /// 加入群聚設定.
        /// 一個表格區隔會使用到 aggregate(GROUP BY) 及 index。「不能變更定義」。
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="indexType"></param>
        /// <param name="columnNames">The column names.</param>
        /// <returns></returns>
		public IStatGroup<T> AddGroup(string name, IndexType indexType, params string[] columnNames)
        {
			// Both the group name and at least one column name are required; an empty list throws
			// before the lock check.
			if (string.IsNullOrEmpty(name))
				throw new ArgumentNullException(string.Format(Strings.EXCEPTION_ARG_NULL, "StatSheetCfg.AddGroup", "name"));
			if (columnNames == null || columnNames.Length == 0)
				throw new ArgumentNullException(string.Format(Strings.EXCEPTION_ARG_NULL, "StatSheetCfg.AddGroup", "columnNames"));
			CheckLocked();

			// A group may only use columns bound to an entity member, because the view indexes the
			// table's real members. Unbound columns added by AddColumn are rejected here.
			foreach (var n in columnNames)
			{
				var c = GetColumn(n) as StatColumn;
				if (c == null || c.Member == null)
					throw new ArgumentException(string.Format(Strings.EXCEPTION_COLUMN_SHOULD_BE_BOUNDED, n));
			}

			if (views == null)
                views = new List<StatGroup<T>>();

            // The view is built from the table's concrete class. A plain EntityTable<T> gets an
            // EntityView directly, and any other table goes through EntityCast.
            var group = new StatGroup<T>()
            {
                Name = name,
            };
            if (table is EntityTable<T>)
                group.View = new EntityView<T>((EntityTable<T>)table, null, string.Join(",", columnNames), indexType);
            else
                group.View = EntityCast.CreateView<T>(table, null, string.Join(",", columnNames), indexType);
            views.Add(group);

			return group;
		}

        /// <summary>Checks the custom column.</summary>
        /// <param name="columnName">Name of the column.</param>
        /// <exception cref="ArgumentNullException">columnName</exception>
        private void CheckCustomColumn(string columnName)
        {
            if (string.IsNullOrEmpty(columnName))
                throw new ArgumentNullException(string.Format(Strings.EXCEPTION_ARG_NULL, "StatSheetCfg.CheckCustomColumn", "columnName"));
            // Duplicate names are refused, which covers both bound member names and earlier custom
            // columns.
            if (map.ContainsKey(columnName))
                throw new ArgumentException(string.Format(Strings.EXCEPTION_COLUMN_DUPLICATED, columnName));
        }

        /// <summary>取得欄位。</summary>
        /// <param name="columnName">Name of the column.</param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException">columnName</exception>
        public IStatColumn GetColumn(string columnName)
        {
			if (string.IsNullOrEmpty(columnName))
				throw new ArgumentNullException(string.Format(Strings.EXCEPTION_ARG_NULL, "StatSheetCfg.GetColumn", "columnName"));

			IStatColumn column;
			map.TryGetValue(columnName, out column);
			return column;
		}

        /// <summary>
        /// 加入欄位。（係供統計未來可能增加的欄位)
        /// </summary>
        /// <param name="columnName">Name of the column.</param>
        /// <returns></returns>
        public IStatColumn AddColumn(string columnName)
        {
            // Without an explicit type, a custom column is typed as string.
            return AddColumn(columnName, typeof(string));
        }

        /// <summary>
        /// 加入欄位。（係供統計未來可能增加的欄位)
        /// </summary>
        /// <param name="columnName">Name of the column.</param>
        /// <param name="dataType">Type of the data.</param>
        /// <returns></returns>
        public IStatColumn AddColumn(string columnName, Type dataType)
        {
			if (dataType == null)
				throw new ArgumentNullException(string.Format(Strings.EXCEPTION_ARG_NULL, "StatSheetCfg.AddColumn", "dataType"));
			// The lock check comes before the name check, so after Lock any call throws
			// InvalidOperationException whatever the name.
			CheckLocked();
			CheckCustomColumn(columnName);

			var column = CreateColumn();
            column.ColumnName = columnName;
			column.DataType = dataType;
            columns.Add(column);
            map[column.ColumnName] = column;
            return column;
        }

		/// <summary>
		/// 設定欄位的 aggregation 類型
		/// </summary>
		/// <param name="column">column name</param>
		/// <param name="aggregate">aggregation type</param>
		/// <returns>
		/// this object
		/// </returns>
		public StatSheetCfg<T> SetAggregate(IStatColumn column, AggregateType aggregate)
		{
			CheckLocked();
			((StatColumn)column).AggregateType = aggregate;
			return this;
		}

		/// <summary>
		/// 設定欄位為堆疊型態(aggregation column之一)
		/// 為瞭解決查詢涉及多個 Entity 時會發生「查詢重複的問題
		/// </summary>
		/// <param name="column">column name</param>
		/// <param name="value"></param>
		/// <returns></returns>
		/// <remarks>如 Lot.Quantity = 10，戶卡 3 站，則 Opr 統計座表若未設定為堆疊型態，會造成 Oper.Quantity = 30。</remarks>
		public StatSheetCfg<T> SetPacking(IStatColumn column, bool value)
		{
			CheckLocked();
			((StatColumn)column).IsPacking = value;
			return this;
		}

		/// <summary>
		/// 設定欄位為 key. (分割的 key columns 彼此 and 成為分割條件)
		/// </summary>
		/// <param name="column">column name</param>
		/// <param name="value"></param>
		/// <returns></returns>
		public StatSheetCfg<T> SetKey(IStatColumn column, bool value)
		{
			CheckLocked();
			((StatColumn)column).IsKey = value;
			keys = null;
			return this;
		}

		/// <summary>
		/// 設定欄位預設值
		/// </summary>
		/// <param name="column">column name</param>
		/// <param name="value">預設值</param>
		/// <returns>this object</returns>
		/// <remarks>
		/// alter table add  的時候，若欄位宣告為 non-null 時，會說 unambiguous 而錯誤。<br />
		/// </remarks>
		public StatSheetCfg<T> SetDefaultValue(IStatColumn column, object value)
		{
			((StatColumn)column).DefaultValue = value;
			return this;
		}

		/// <summary>
		/// 設定欄位為 primary key.
		/// </summary>
		/// <param name="columnNames">column names</param>
		public void SetKey(params string[] columnNames)
		{
			// Each name goes through GetColumn, so an empty name throws there. An unknown name
			// yields null, which fails at the cast inside SetKey.
			foreach (var k in columnNames)
			{
				SetKey(GetColumn(k), true);
			}
			// This overwrites the table's primary key with exactly these names. Lock later
			// replaces it with every column flagged IsKey.
			table.PrimaryKey = columnNames;
		}

		#endregion

		#region

		internal bool MonitorEntity
		{
			get { return monitorEntity; }
			set { monitorEntity = value; }
		}

		internal bool MonitorEquipment
		{
			get { return monitorAeqp; }
			set { monitorAeqp = value; }
		}

        #endregion

        #region stat sheet-

        /// <summary>
        /// 啟始表格行為。
        /// </summary>
        public StatSheetHandler<T> InitializeStat
		{
			get { return initializeStat; }
			set { CheckLocked(); initializeStat = value; }
		}

		/// <summary>
		/// 初始化欄位的行為
		/// </summary>
		public EntityStatRowAction<T> InitializeEntityRow
		{
			get { return initializeEntityRow; }
			set { CheckLocked(); initializeEntityRow = value; }
		}

		/// <summary>
		/// 初始化設備表格欄位的行為
		/// </summary>
		public EquipmentStatRowAction<T> InitializeEqpRow
		{
			get { return initializeEqpRow; }
			set { CheckLocked(); initializeEqpRow = value; }
		}

		/// <summary>
		/// 統計結果寫出到文字串流後的動作
		/// </summary>
		public StatSheetHandler<T> OnWriteOutput
		{
			get { return onWriteOutput; }
			set { CheckLocked(); onWriteOutput = value; }
		}

		/// <summary>
		/// 位移發生時的行為
		/// </summary>
		public StatSheetHandler<T> OnRolling
		{
			get { return onRolling; }
			set { CheckLocked(); onRolling = value; }
		}

		/// <summary>
		/// 表格 wrap 時的行為
		/// </summary>
		public StatSheetHandler<T> OnWrap
		{
			get { return onWrap; }
			set { CheckLocked(); onWrap = value; }
		}

		#endregion

		#region group handlers

		/// <summary>
		/// Gets or sets the transfered in action.
		/// </summary>
		/// <value>
		/// The transfer in.
		/// </value>
		/// <remarks>
		/// 受以下共通性質影響：
		/// TorraTec 的 Entity 成長很快，不能逐一建立 event listener
		/// 作法是將 listener 固定並 publish 至外部，讓外部自行判斷
		/// 以 Time Series 資料表，同一時刻不同 row 有值，需要同步到 Stat Sheet 裏
		/// (e.g. Wip 進出站時表格的量)
		/// </remarks>
		public EntityStatHandler<T> TransferIn
		{
			get { return transferIn; }
			set { CheckLocked(); transferIn = value; }
		}

		/// <summary>
		/// Gets or sets the transfered out action.
		/// </summary>
		/// <value>
		/// The transfer out.
		/// </value>
		public EntityStatHandler<T> TransferOut
		{
			get { return transferOut; }
			set { CheckLocked(); transferOut = value; }
		}

		/// <summary>
		/// Gets or sets the tracked in action.
		/// </summary>
		/// <value>
		/// The track in.
		/// </value>
		public EntityStatHandler<T> TrackIn
		{
			get { return trackIn; }
			set { CheckLocked(); trackIn = value; }
		}

		/// <summary>
		/// Gets or sets the tracked out action.
		/// </summary>
		/// <value>
		/// The track out.
		/// </value>
		public EntityStatHandler<T> TrackOut
		{
			get { return trackOut; }
			set { CheckLocked(); trackOut = value; }
		}

		/// <summary>
		/// Gets or sets the hold in action.
		/// </summary>
		/// <value>
		/// The hold in.
		/// </value>
		public EntityStatHandler<T> HoldIn
		{
			get { return holdIn; }
			set { CheckLocked(); holdIn = value; }
		}

		/// <summary>
		/// Gets or sets the hold out action.
		/// </summary>
		/// <value>
		/// The hold out.
		/// </value>
		public EntityStatHandler<T> HoldOut
		{
			get { return holdOut; }
			set { CheckLocked(); holdOut = value; }
		}

		/// <summary>
		/// Gets or sets the cancel wait action.
		/// </summary>
		/// <value>
		/// The cancel wait.
		/// </value>
		public EntityStatHandler<T> CancelWait
		{
			get { return cancelWait; }
			set { CheckLocked(); cancelWait = value; }
		}

		/// <summary>
		/// Gets or sets the dispatch in action.
		/// </summary>
		/// <value>
		/// The dispatch in.
		/// </value>
		public EntityStatHandler<T> DispatchIn
		{
			get { return dispatchIn; }
			set { CheckLocked(); dispatchIn = value; }
		}

		/// <summary>
		/// Gets or sets the dispatch out action.
		/// </summary>
		/// <value>
		/// The dispatch out.
		/// </value>
		public EntityStatHandler<T> DispatchOut
		{
			get { return dispatchOut; }
			set { CheckLocked(); dispatchOut = value; }
		}

		/// <summary>
		/// Gets or sets the output wait in action.
		/// </summary>
		/// <value>
		/// The out wait in.
		/// </value>
		public EntityStatHandler<T> OutWaitIn
		{
			get { return outWaitIn; }
			set { CheckLocked(); outWaitIn = value; }
		}

		/// <summary>
		/// Gets or sets the output wait out action.
		/// </summary>
		/// <value>
		/// The out wait out.
		/// </value>
		public EntityStatHandler<T> OutWaitOut
		{
			get { return outWaitOut; }
			set { CheckLocked(); outWaitOut = value; }
		}

		/// <summary>
		/// Gets or sets the equipment state changed action.
		/// </summary>
		/// <value>
		/// The state changed.
		/// </value>
		public EquipmentStatHandler<T> StateChanged
		{
			get { return stateChanged; }
			set { CheckLocked(); stateChanged = value; }
		}

		#endregion

		IStatSheet IStatSheetCfg.CreateSheet()
        {
			return new StatSheet<T>(this);
        }

		#region helpers

		/// <summary>
		/// 設定 configuration 為唯讀。
		/// 只讀的 cfg 被多執行緒使用時，不會有多執行緒資料一致性的問題
		/// </summary>
		internal virtual void Lock(StatSheet<T> sheet)
		{
			isLocked = true;

			// Ordinals are assigned only to unbound or aggregate columns, numbered 0, 1, 2 in list
			// order. Bound, non-aggregate columns keep their default ordinal. For example, two
			// unbound columns plus one aggregate column give unboundCount = 3.
			int i = 0;
			foreach (StatColumn c in columns)
			{
				if ((object)c.Member == null || c.IsAggregate)
				{
					c.Ordinal = i++;
				}
			}
			// The primary key is rebuilt from the IsKey flags only when at least one column is
			// flagged; with none flagged, any key set earlier on the table is left as it is.
			var index_columns = this.Keys;
			if (index_columns.Length > 0)
			{
				table.PrimaryKey = index_columns.Select(c => c.ColumnName).ToArray();
			}
			unboundCount = i;

			// monitorEntity
			monitorEntity = transferIn != null || transferOut != null
				|| trackIn != null || trackOut != null
				|| holdIn != null || holdOut != null
				|| cancelWait != null || dispatchIn != null || dispatchOut != null
				|| outWaitIn != null || outWaitOut != null;

			// monitorEquipment
			monitorAeqp = stateChanged != null;
		}

		/// <summary>
		/// Checks the locked.
		/// </summary>
		/// <exception cref="InvalidOperationException"></exception>
		protected void CheckLocked()
		{
			// Every public setter except SetDefaultValue and SetKey(params string[]) calls this.
			// After Lock, the configuration can be shared between sheets without being modified.
			if (isLocked)
			{
				throw new InvalidOperationException(Strings.EXCEPTION_CANNOT_MODIFY_CFG);
			}
		}

        #endregion
    }
}
