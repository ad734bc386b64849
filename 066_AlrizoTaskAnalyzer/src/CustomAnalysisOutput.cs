using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Alrizo.DataActions;
using Alrizo.DataActions.Metadata;
using Alrizo.Serialization.Compact;
using Alrizo.Task.Analyzer.Expressions;

namespace Alrizo.Task.Analyzer;

/*
 * ### Version History ###
 * 1.0.0.0 : Initial Serialization
 * 1.0.0.1 : Added standard IDataAction serialization
 * 1.0.0.2 : Added IsReadOnly with ProgramExpression serialization branch
 * 1.0.0.3 : Added OnSubEndExpression serialization
 * 1.0.0.4 : Added Sequence serialization
 */

/// <summary>
/// IResultOutput 집계를 위한 Analysis에서 생성된 Output 정의
/// </summary>
[Serializable]
public class CustomAnalysisOutput : ICustomAnalysisOutput, ICategorized, ICompactSerialization, IDataSchemaProvider, ISequential, ICopyableComponent
{
	private string name;

	private DataMetaInfo dataMeta;

	/// <summary>
	/// Default Output 이름
	/// - OnEndExpression 이 없는 Default Output 인 경우 사용
	/// </summary>
	public string Name
	{
		get
		{
			return name;
		}
		set
		{
			name = value;
			// The name is kept in step with the schema metadata and the data action so that the
			// table names used at output time match.
			if (HasMetaInfo)
			{
				dataMeta.Name = value;
			}
			if (DataAction != null)
			{
				DataAction.Name = value;
			}
		}
	}

	/// <summary>
	/// Output 분류
	/// - OnEndExpression 이 없는 Default Output 인 경우 사용
	/// </summary>
	public string Category { get; set; }

	/// <summary>
	/// Output 설명
	/// - OnEndExpression 이 없는 Default Output 인 경우 사용
	/// </summary>
	public string Description { get; set; }

	/// <summary>
	/// 읽기전용 여부
	/// </summary>
	public bool IsReadOnly { get; set; }

	/// <summary>
	/// 수집될 Schema 정보
	/// </summary>
	public DataTable Schema => GetSchema();

	/// <summary>
	/// Schema 정보 유무
	/// </summary>
	public bool HasMetaInfo
	{
		get
		{
			if (dataMeta != null)
			{
				return dataMeta.HasProperties;
			}
			return false;
		}
	}

	/// <summary>
	/// Schema 정보
	/// </summary>
	public DataMetaInfo MetaInfo
	{
		get
		{
			return dataMeta;
		}
		set
		{
			dataMeta = value;
			// The name of the assigned metadata is overwritten, so the output name always wins
			// over a name loaded with the metadata.
			if (dataMeta != null)
			{
				dataMeta.Name = Name;
			}
		}
	}

	/// <summary>
	/// Analysis 생성이 완료될 때 수집을 위한 수식
	/// </summary>
	public IExpression OnEndExpression { get; set; }

	/// <summary>
	/// <para>반복 분석을 수행할 때 각각의 분석이 종료될 때 마다 수집되는 수식</para>
	/// <para>SubAnalyzer 마다 다른 계산 결과가 생성되어야 하는 경우 사용</para>
	/// </summary>
	public IExpression OnSubEndExpression { get; set; }

	/// <summary>
	/// 분석 결과에서 사용할 출력 방식 정의
	/// </summary>
	public IDataAction DataAction { get; set; }

	/// <summary>
	/// DataAction 의 TableName
	/// </summary>
	public string TableName => Name;

	/// <summary>
	/// Output 정렬 순서
	/// - 동일 시퀀스 인 경우에는 동일 Sequence 번호 안에서 등록 순으로 정렬
	/// </summary>
	public int Sequence { get; set; }

	public CustomAnalysisOutput()
	{
		OnEndExpression = Expression.Empty;
		OnSubEndExpression = Expression.Empty;
		DataAction = new DataAction(string.Empty);
		// int.MaxValue sorts outputs without an explicit Sequence after all numbered ones.
		Sequence = int.MaxValue;
	}

	/// <summary>
	/// CustomOutput 생성
	/// </summary>
	/// <param name="name">Output 이름</param>
	/// <param name="category">Output 카테고리</param>
	public CustomAnalysisOutput(string name, string category)
		: this()
	{
		if (string.IsNullOrEmpty(name))
		{
			throw new ArgumentNullException("name");
		}
		if (string.IsNullOrEmpty(category))
		{
			throw new ArgumentNullException("category");
		}
		Name = name;
		Category = category;
		// Replaces the unnamed action made by this() so that the action carries the output name.
		DataAction = new DataAction(Name);
	}

	private DataTable GetSchema()
	{
		if (!HasMetaInfo)
		{
			return null;
		}
		return DataMetaUtil.ToDataTable(dataMeta, true);
	}

	/// <summary>
	/// Analysis End 에서 Output 을 생성
	/// </summary>
	/// <param name="context">분석 정보</param>
	/// <returns>생성된 Output</returns>
	public DataTable EvaluateOnEnd(IAnalysisContext context)
	{
		if (OnEndExpression == null)
		{
			// Schema is null when there is no metadata, so this Clone throws
			// NullReferenceException in that case.
			return Schema.Clone();
		}
		try
		{
			return EvaluateExpression(context, OnEndExpression);
		}
		catch (Exception innerException)
		{
			throw new InvalidOperationException($"Exception is occurred during collecting CustomOutput '{Name}' at end", innerException);
		}
	}

	/// <summary>
	/// SubAnalysis End 에서 Output 을 생성
	/// </summary>
	public DataTable EvaluateOnSubEnd(IAnalysisContext context)
	{
		if (OnSubEndExpression == null)
		{
			return Schema.Clone();
		}
		try
		{
			return EvaluateExpression(context, OnSubEndExpression);
		}
		catch (Exception innerException)
		{
			throw new InvalidOperationException($"Exception is occurred during collecting CustomOutput '{Name}' at sub end", innerException);
		}
	}

	private DataTable EvaluateExpression(IAnalysisContext context, IExpression expression)
	{
		ExpressionResult expressionResult = expression.Eval(context);
		// A null result means nothing was collected; callers get null rather than an empty table.
		if (expressionResult == null || expressionResult.Value == null)
		{
			return null;
		}
		DataTable dataTable = Schema.Clone();
		DataTable source = (DataTable)expressionResult;
		Dictionary<int, int> columnMap = new Dictionary<int, int>();
		// Columns are matched by exact, case-sensitive name. Result columns with no match in the
		// schema are dropped, and schema columns with no source stay DBNull.
		for (int sourceIndex = 0; sourceIndex < source.Columns.Count; sourceIndex++)
		{
			DataColumn sourceColumn = source.Columns[sourceIndex];
			for (int targetIndex = 0; targetIndex < dataTable.Columns.Count; targetIndex++)
			{
				DataColumn targetColumn = dataTable.Columns[targetIndex];
				if (sourceColumn.ColumnName == targetColumn.ColumnName)
				{
					columnMap[sourceIndex] = targetIndex;
					break;
				}
			}
		}
		foreach (DataRow row in source.Rows)
		{
			DataRow dataRow = dataTable.NewRow();
			foreach (KeyValuePair<int, int> item in columnMap)
			{
				int key = item.Key;
				int value = item.Value;
				object cellValue = row[key];
				Type dataType = dataTable.Columns[value].DataType;
				// DBNull is kept as is. Convert.ChangeType throws on values that cannot be converted; that
				// error is wrapped by the EvaluateOn* callers.
				if (dataType != typeof(string) && cellValue != DBNull.Value)
				{
					cellValue = Convert.ChangeType(cellValue, dataType);
				}
				dataRow[value] = cellValue;
			}
			dataTable.Rows.Add(dataRow);
		}
		dataTable.TableName = Name;
		return dataTable;
	}

	/// <summary>
	/// Data Table 을 출력할 방식을 반환
	/// </summary>
	/// <param name="name">Data Action 을 가져와야 하는 Table 이름</param>
	/// <returns>DataTable 을 출력할 방식</returns>
	public IDataAction GetAction(string name)
	{
		// The name is ignored; each output has exactly one action.
		return DataAction;
	}

	internal static CustomAnalysisOutput CreateDefaultReport()
	{
		CustomAnalysisOutput customAnalysisOutput = new CustomAnalysisOutput("DefaultReport", "(Default)")
		{
			IsReadOnly = true
		};
		// The metadata field is set directly, skipping the MetaInfo setter; the schema is built
		// with the same table name.
		customAnalysisOutput.dataMeta = DataMetaUtil.ToDataMetaInfo(CreateDefaultReportSchema(customAnalysisOutput.Name));
		// A read-only output is the one that uses a ProgramExpression, and Deserialize relies on
		// IsReadOnly to choose that type again.
		customAnalysisOutput.OnEndExpression = new ProgramExpression(customAnalysisOutput.Name);
		return customAnalysisOutput;
	}

	internal static DataTable CreateDefaultReportSchema(string tableName)
	{
		DataTable dataTable = new DataTable();
		if (!string.IsNullOrEmpty(tableName))
		{
			dataTable.TableName = tableName;
		}
		dataTable.Columns.Add("RUN_INDEX", typeof(int));
		dataTable.Columns.Add("ITEM_TYPE", typeof(string));
		dataTable.Columns.Add("ITEM_NAME", typeof(string));
		dataTable.Columns.Add("ITEM_VALUE", typeof(string));
		return dataTable;
	}

	public string CopyToClipboard()
	{
		return ComponentExtensions.CopyToClipboard(this);
	}

	/// <summary>
	/// 분석 결과에서 리스트에 보여질 문자열 반환
	/// </summary>
	/// <returns>분석결과 리스트에 표시될 문자열</returns>
	public override string ToString()
	{
		return string.Join("/", Category, Name);
	}

	public void Deserialize(DeserializationArchive archive)
	{
		int num = archive.ReadVersion();
		Name = ((BinaryReader)archive).ReadString();
		Category = ((BinaryReader)archive).ReadString();
		Description = ((BinaryReader)archive).ReadString();
		// Fields are read in the order used by the newest version, with version checks gating the
		// fields that older archives lack. The order must stay aligned with Serialize.
		if (num >= Versioning.BuildVersion(1, 0, 0, 2))
		{
			IsReadOnly = ((BinaryReader)archive).ReadBoolean();
			if (IsReadOnly)
			{
				OnEndExpression = archive.ReadCompact<ProgramExpression>();
			}
			else
			{
				OnEndExpression = archive.ReadCompact<Expression>();
			}
		}
		else
		{
			OnEndExpression = archive.ReadCompact<Expression>();
		}
		if (num >= Versioning.BuildVersion(1, 0, 0, 3))
		{
			OnSubEndExpression = archive.ReadCompact<Expression>();
		}
		MetaInfo = archive.ReadCompact<DataMetaInfo>();
		if (num >= Versioning.BuildVersion(1, 0, 0, 1))
		{
			// A null action from the archive keeps the default one created by the constructor.
			IDataAction dataAction = archive.ReadObject<IDataAction>();
			if (dataAction != null)
			{
				// The action is renamed to the output name, because the Name setter ran before
				// this action was assigned.
				dataAction.Name = Name;
				DataAction = dataAction;
			}
		}
		if (num >= Versioning.BuildVersion(1, 0, 0, 4))
		{
			Sequence = ((BinaryReader)archive).ReadInt32();
		}
	}

	public void Serialize(SerializationArchive archive)
	{
		// Raising this version requires a matching version branch in Deserialize.
		archive.WriteVersion(1, 0, 0, 4);
		((BinaryWriter)archive).Write(Name);
		((BinaryWriter)archive).Write(Category);
		((BinaryWriter)archive).Write(Description ?? string.Empty);
		((BinaryWriter)archive).Write(IsReadOnly);
		// Both expressions must implement ICompactSerialization, otherwise the cast throws;
		// Expression.Empty is written as well.
		archive.WriteCompact((ICompactSerialization)OnEndExpression);
		archive.WriteCompact((ICompactSerialization)OnSubEndExpression);
		archive.WriteCompact(MetaInfo);
		archive.WriteObject(DataAction);
		((BinaryWriter)archive).Write(Sequence);
	}
}
