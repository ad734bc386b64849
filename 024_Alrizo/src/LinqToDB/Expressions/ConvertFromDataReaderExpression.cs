// Written from its callers (Alrizo.Data.DataReaderMapper): linq2db 6 keeps its own
// ConvertFromDataReaderExpression internal, so the mapper's column reads are built here.
using System.Data;
using System.Linq.Expressions;
using System.Reflection;
using LinqToDB.Common;
using LinqToDB.Mapping;

// ReSharper disable once CheckNamespace
namespace LinqToDB.Expressions;

/// <summary>
/// Reads column <c>idx</c> of a data reader as <c>type</c>: DBNull gives the type's default, any
/// other value is converted by the context's mapping schema, then by the column's value converter.
/// </summary>
internal sealed class ConvertFromDataReaderExpression : Expression
{
    private static readonly MethodInfo getValueMethod = typeof(IDataRecord).GetMethod(nameof(IDataRecord.GetValue), new[] { typeof(int) })!;
    private static readonly MethodInfo isDBNullMethod = typeof(IDataRecord).GetMethod(nameof(IDataRecord.IsDBNull), new[] { typeof(int) })!;
    private static readonly MethodInfo changeTypeMethod = typeof(Converter).GetMethod(nameof(Converter.ChangeType), new[] { typeof(object), typeof(Type), typeof(MappingSchema), typeof(ConversionType) })!;

    private readonly Type type;
    private readonly int idx;
    private readonly IValueConverter? converter;
    private readonly Expression dataReaderParam;
    private readonly IDataContext dataContext;

    public ConvertFromDataReaderExpression(Type type, int idx, IValueConverter? converter, Expression dataReaderParam, IDataContext dataContext)
    {
        this.type = type;
        this.idx = idx;
        this.converter = converter;
        this.dataReaderParam = dataReaderParam;
        this.dataContext = dataContext;
    }

    public override Type Type => type;

    public override ExpressionType NodeType => ExpressionType.Extension;

    public override bool CanReduce => true;

    public override Expression Reduce()
    {
        var index = Constant(idx);
        var providerType = converter?.FromProviderExpression.Parameters[0].Type ?? type;

        Expression value = Call(dataReaderParam, getValueMethod, index);
        if (providerType != typeof(object))
        {
            value = Convert(
                Call(changeTypeMethod, value, Constant(providerType, typeof(Type)), Constant(dataContext.MappingSchema, typeof(MappingSchema)), Constant(ConversionType.Common)),
                providerType);
        }

        if (converter != null)
            value = converter.FromProviderExpression.GetBody(value);
        if (value.Type != type)
            value = Convert(value, type);

        return Condition(Call(dataReaderParam, isDBNullMethod, index), Default(type), value);
    }
}
