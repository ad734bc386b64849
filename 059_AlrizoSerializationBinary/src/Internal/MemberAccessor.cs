/*
 * Wraps one field or property of the type held by a TypeAccessor and exposes compiled Getter and
 * Setter delegates that take and return plain objects. The constructor first runs SetMemberInfo,
 * which records the member and builds strongly typed getter and setter lambdas, then
 * SetExpressions, which reads those lambdas, so the two calls must stay in that order. An optional
 * PropertyDescriptor decides whether a value is serialized and whether its content is serialized.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Alrizo.Serialization.Binary.Internal;

[DebuggerDisplay("Member = {MemberInfo}")]
internal class MemberAccessor
{
    private readonly PropertyDescriptor propertyDescriptor;

    public TypeAccessor TypeAccessor { get; }
    public MemberInfo MemberInfo { get; private set; }
    /// <summary>
    /// Fields give their FieldType; any other member is cast to PropertyInfo.
    /// </summary>
    public Type Type => MemberInfo is FieldInfo fieldInfo ? fieldInfo.FieldType : ((PropertyInfo)MemberInfo).PropertyType;
    public string Name => MemberInfo.Name;
    public string OldName { get; private set; }

    public MemberAccessor(TypeAccessor typeAccessor, MemberInfo memberInfo, PropertyDescriptor propertyDescriptor = null)
    {
        this.TypeAccessor = typeAccessor;
        this.propertyDescriptor = propertyDescriptor;
        SetMemberInfo(memberInfo);
        SetExpressions();
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public bool ShouldSerializable(object value)
    {
        // With no descriptor, every value is serialized.
        return this.propertyDescriptor == null || this.propertyDescriptor.ShouldSerializeValue(value);
    }
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public bool ShouldSerializableContent()
    {
        // True only when a descriptor exists and marks its visibility as Content.
        return this.propertyDescriptor != null && this.propertyDescriptor.SerializationVisibility == DesignerSerializationVisibility.Content;
    }

    public bool HasGetter { get; private set; }
    public bool HasSetter { get; private set; }
    public LambdaExpression GetterExpression { get; private set; }
    public LambdaExpression SetterExpression { get; private set; }
    public Func<object, object> Getter { get; private set; }
    public Action<object, object> Setter { get; private set; }

    private void SetMemberInfo(MemberInfo memberInfo)
    {
        MemberInfo = memberInfo;

        if (memberInfo is PropertyInfo propertyInfo)
        {
            // nonPublic: true, so private or protected accessors also count.
            HasGetter = propertyInfo.GetGetMethod(nonPublic: true) != null;
            HasSetter = propertyInfo.GetSetMethod(nonPublic: true) != null;
        }
        else
        {
            HasGetter = true;
            // Readonly fields report no setter.
            HasSetter = !((FieldInfo)memberInfo).IsInitOnly;
        }

        var oldNameAttribute = memberInfo.GetCustomAttribute<OldNameAttribute>();
        if (oldNameAttribute != null)
            OldName = oldNameAttribute.OldName;

        var objParam = Expression.Parameter(this.TypeAccessor.Type, "obj");
        var valParam = Expression.Parameter(Type, "value");

        var funcType = typeof(Func<,>).MakeGenericType(this.TypeAccessor.Type, Type);
        var actionType = typeof(Action<,>).MakeGenericType(this.TypeAccessor.Type, Type);

        if (HasGetter)
        {
            GetterExpression = Expression.Lambda(funcType, Expression.MakeMemberAccess(objParam, memberInfo), objParam);
        }
        else
        {
            // Without a getter, the typed getter ignores obj and returns the type's default value
            // as a constant, for example 0 for an int member.
            GetterExpression = Expression.Lambda(funcType, Expression.Constant(DefaultValue.GetValue(Type), Type), objParam);
        }

        if (HasSetter)
        {
            SetterExpression = Expression.Lambda(actionType, Expression.Assign(Expression.MakeMemberAccess(objParam, memberInfo), valParam), objParam, valParam);
        }
        else
        {
            // Without a setter, the lambda only assigns 0 to an unused local int, so invoking it
            // leaves the object unchanged.
            var tempVar = Expression.Parameter(typeof(int));
            SetterExpression = Expression.Lambda(
               actionType,
               Expression.Block(
                   new[] { tempVar },
                   Expression.Assign(tempVar, Expression.Constant(0))
               ),
               objParam, valParam);
        }
    }

    private void SetExpressions()
    {
        var objParam = Expression.Parameter(typeof(object), "obj");
        // Passes obj, converted to the declaring type, to GetBody and boxes the result, so the
        // typed getter can be called through Func<object, object>.
        var getterLambda = Expression.Lambda<Func<object, object>>(
            Expression.Convert(
                GetterExpression.GetBody(
                    Expression.Convert(objParam, this.TypeAccessor.Type)),
                typeof(object)),
            objParam);

        Getter = getterLambda.Compile();

        var valParam = Expression.Parameter(typeof(object), "value");
        if (SetterExpression != null)
        {
            // Converts both object arguments, obj to the declaring type and value to the member
            // type, before the typed setter body runs; a boxed int for an int member is unboxed
            // here.
            var setterLambda = Expression.Lambda<Action<object, object>>(
                SetterExpression.GetBody(
                    Expression.Convert(objParam, this.TypeAccessor.Type),
                    Expression.Convert(valParam, Type)),
                objParam, valParam);

            Setter = setterLambda.Compile();
        }
    }
}
