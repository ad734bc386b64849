using System;
using System.Linq;
using System.Text;
using System.Linq.Expressions;
using System.Reflection;

namespace Alrizo.Task.Model.Internal
{
    /// <summary>
    /// Converts Expression into delegate.
    /// </summary>
    internal static class ExpressionDelegate
    {
        /// <summary>
        /// Creates a strongly-typed invoker delegate for a method described by the supplied MethodInfo,
        /// which must have the specified number of parameters.
        /// If the method returns void, a delegate returning null is created.
        /// </summary>
        /// <param name="methodInfo">The method to convert into a delegate</param>
        /// <returns>A delegate allowing execution of the method; never null.</returns>
        public static Func<T, object[], object> CreateInvoker<T>(MethodInfo methodInfo)
        {
            Type declaringType = methodInfo.DeclaringType;
            ParameterInfo[] parameters = methodInfo.GetParameters();
            ParameterExpression parameterArray = Expression.Parameter(typeof(object[]), "parameters");
            Expression[] parameterReferences = parameters.Select(
                (p, i) =>
                CastIfNeed(Expression.ArrayIndex(parameterArray, Expression.Constant(i)), p.ParameterType))
                .ToArray();
            ParameterExpression target = Expression.Parameter(typeof(object), "target");
            Expression expr;
            if (methodInfo.IsStatic
                || methodInfo.IsDefined(typeof(System.Runtime.CompilerServices.ExtensionAttribute), false))
            {
                // static method call
                expr = Expression.Call(methodInfo, parameterReferences);
            }
            else
            {
                // instance method call, cast instance object
                expr = Expression.Call(Expression.Convert(target, declaringType), methodInfo, parameterReferences);
            }
            // cast return type to object
            if (methodInfo.ReturnType == typeof(void))
            {
                // if void, we create null
                expr = Expression.Block(expr, Expression.Constant(null));
            }
            else
            {
                expr = Expression.Convert(expr, typeof(object));
            }

            var func = Expression.Lambda<Func<T, object[], object>>(expr, target, parameterArray);
            return func.Compile();
        }

        /// <summary>
        /// Creates a strongly-typed allocator delegate for a value type or object type described by the Type provided with
        /// default constructor.
        /// </summary>
        /// <param name="type">The object or value type to create a new object.</param>
        /// <returns>A delegate allowing creation of a type described by Type.</returns>
        public static Func<object> CreateNewObject(Type type)
        {
            // Expression.New requires a public parameterless constructor and throws when building
            // the expression for a reference type that lacks one.
            Expression expr = Expression.New(type);
            // Value types are boxed explicitly because the lambda must return object.
            if (type.IsValueType)
            {
                expr = Expression.Convert(expr, typeof(object));
            }
            return Expression.Lambda<Func<object>>(expr).Compile();
        }

        /// <summary>
        /// Creates a strongly-typed allocator delegate with parameterized constructor.
        /// </summary>
        /// <typeparam name="T">The object or value type to create a new object.</typeparam>
        /// <param name="ci">Parameterized constructor info.</param>
        /// <returns>A delegate allowing creation of a type described by Type.</returns>
        public static Func<object[], T> CreateNewObject<T>(ConstructorInfo ci)
        {
            ParameterExpression args = Expression.Parameter(typeof(object[]), "parameters");
            // Each argument is cast to its parameter type, so a wrong type or a null for a value
            // type fails when the delegate is invoked.
            UnaryExpression[] parameterReferences = ci.GetParameters().Select(
              (p, i) => Expression.Convert(
                  Expression.ArrayIndex(args, Expression.Constant(i)), p.ParameterType)
                  ).ToArray();
            NewExpression newExpression = Expression.New(ci, parameterReferences);
            return Expression.Lambda<Func<object[], T>>(newExpression, args).Compile();
        }

        /// <summary>
        /// Creates a strongly-typed getter delegate for a field or property described by the supplied FieldInfo.
        /// </summary>
        /// <typeparam name="T">The type of value to get from the field or property.</typeparam>
        /// <param name="memberInfo">The field or property to retrieve.</param>
        /// <returns>A strongly-typed getter delegate; never null.</returns>
        public static Func<object, T> CreateGetter<T>(Type type, MemberInfo memberInfo)
        {
            if (memberInfo == null)
                throw new ArgumentNullException("memberInfo");

            // A property without a getter yields null, not a delegate.
            if (memberInfo is PropertyInfo && !((PropertyInfo) memberInfo).CanRead)
                return null;

            ParameterExpression instance = Expression.Parameter(typeof(object), "obj");
            // The instance is cast to the member's declaring type; the type argument is not used
            // here.
            Expression ex = Expression.Convert(Expression.MakeMemberAccess(
                Expression.Convert(instance, memberInfo.DeclaringType),
                memberInfo), typeof(T));
            return Expression.Lambda<Func<object, T>>(ex, instance).Compile();
        }

        /// <summary>
        /// Creates a strongly-typed setter delegate for a field or property described by the supplied FieldInfo.
        /// </summary>
        /// <typeparam name="T">The type of value to write to the field or property.</typeparam>
        /// <param name="memberInfo">The field or property to write.</param>
        /// <returns>A strongly-typed setter delegate; never null.</returns>
        public static Action<object, T> CreateSetter<T>(Type type, MemberInfo memberInfo)
        {
            if (memberInfo == null)
                throw new ArgumentNullException("memberInfo");

            var field = memberInfo as FieldInfo;
            var property = memberInfo as PropertyInfo;
            // A read-only property yields null. A member that is neither a field nor a property
            // fails on the next line.
            if (property != null && !property.CanWrite)
                return null;

            Type valueType = memberInfo is PropertyInfo ? property.PropertyType : field.FieldType;

            ParameterExpression obj = Expression.Parameter(typeof(object), "obj");
            ParameterExpression value = Expression.Parameter(typeof(object), "value");

            UnaryExpression instance = Expression.Convert(obj, type);
            // The checked conversion makes a numeric value that does not fit the member type throw
            // instead of wrapping.
            UnaryExpression valueCast = Expression.ConvertChecked(value, valueType);

            Expression body = Expression.Convert(Expression.Assign(
                property != null ? Expression.Property(instance, property) : (Expression)
                Expression.Field(instance, field), valueCast), typeof(object));
            return Expression.Lambda<Action<object, T>>(body, obj, value).Compile();
        }

        /// <summary>
        /// Creates a strongly-typed getter delegate for a rectangle array described by the supplied Type.
        /// </summary>
        /// <param name="type">The type of a rectangle array.</param>
        /// <returns>A strongly-typed getter delegate; never null.</returns>
        public static Func<object, int, object> CreateArrayGetter(Type type)
        {
            ParameterExpression target = Expression.Parameter(typeof(object), "target");
            ParameterExpression index = Expression.Parameter(typeof(int), "index");

            return Expression.Lambda<Func<object, int, object>>(
                Expression.Convert(Expression.ArrayIndex(Expression.Convert(target, type), index), typeof(object)), target, index).Compile();
        }

        /// <summary>
        /// Creates a strongly-typed setter delegate for a rectangle array described by the supplied Type.
        /// </summary>
        /// <param name="type">The type of a rectangle array</param>
        /// <returns>A strongly-typed setter delegate; never null.</returns>
        public static Action<object, int, object> CreateArraySetter(Type type)
        {
            ParameterExpression target = Expression.Parameter(typeof(object), "target");
            ParameterExpression index = Expression.Parameter(typeof(int), "index");
            // The value parameter is declared as object, matching the delegate, and is converted
            // to the element type when assigned.
            ParameterExpression value = Expression.Parameter(typeof(object), "value");

            return Expression.Lambda<Action<object, int, object>>(
                Expression.Assign(Expression.ArrayAccess(Expression.Convert(target, type), index), Expression.Convert(value, type.GetElementType())),
                target, index, value).Compile();
        }

        /// <summary>
        /// The cast is skipped only when the value already has the target type, or is a reference
        /// type assignable to it. Value types are unboxed with Convert; other reference types use
        /// TypeAs, which yields null when the value does not match.
        /// </summary>
        static Expression CastIfNeed(Expression expression, Type targetType)
        {
            Type type = expression.Type;
            if (targetType != typeof(object)
                && (type == targetType ||
                ((!type.IsValueType) && targetType.IsAssignableFrom(type))))
                return expression;

            if (targetType.IsValueType)
                return Expression.Convert(expression, targetType);
            return Expression.TypeAs(expression, targetType);
        }
    }
}
