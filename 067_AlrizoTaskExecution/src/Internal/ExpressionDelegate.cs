using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Alrizo.Task.Execution.Internal {
    /// <summary>
    /// Generate a delegate use the lambda expression to wrap the <see cref="MethodInfo"/> or <see cref="MemberInfo"/>, this is faster than directly call these info.
    /// </summary>
    [SuppressMessage("Correctness", "SS001:Async calls without Task.Yield can cause StackOverflowException")]
    internal static class ExpressionDelegate {
        /// <summary>
        /// Builds a delegate taking a target and an argument array. Arguments are read by position,
        /// so the array needs one entry per parameter. Static methods ignore the target.
        /// </summary>
        public static Func<T, object[], object> CreateInvoker<T>(MethodInfo methodInfo) {
            var t = methodInfo.DeclaringType;
            var parameterInfos = methodInfo.GetParameters();
            var parameters = Expression.Parameter(typeof(object[]), "parameters");
            var paramsValues = parameterInfos
                .Select((p, i) => CastIfNeed(Expression.ArrayIndex(parameters, Expression.Constant(i)), p.ParameterType))
                .ToArray();
            var target = Expression.Parameter(typeof(object), "target");
            Expression call;
            // Extension methods are static, so they are called without the target, and the first
            // array entry supplies the extended instance.
            if(methodInfo.IsStatic || methodInfo.IsDefined(typeof(ExtensionAttribute), false))
                // the method is a static extension method
                call = Expression.Call(methodInfo, paramsValues);
            else
                // the method is an instance method
                call = Expression.Call(Expression.Convert(target, methodInfo.DeclaringType), methodInfo, paramsValues);
            // A void call has no value to convert, so the block yields null as the delegate's
            // result.
            if(methodInfo.ReturnType == typeof(void))
                call = Expression.Block(call, Expression.Constant(null));
            else
                call = Expression.Convert(call, typeof(object)); // box when the method result is a value type
            return Expression.Lambda<Func<T, object[], object>>(call, target, parameters).Compile();
        }

        /// <summary>
        /// A reference type needs a public parameterless constructor. A value type always has one,
        /// and its instance is boxed because a Func&lt;object&gt; body cannot be value-typed.
        /// </summary>
        public static Func<object> CreateNewObject(Type type) {
            Expression instance = Expression.New(type);
            if(type.IsValueType)
                instance = Expression.Convert(instance, typeof(object)); // box or transform
            return Expression.Lambda<Func<object>>(instance).Compile();
        }

        /// <summary>
        /// Unlike the invoker, every argument is cast. A reference argument of the wrong type
        /// therefore throws InvalidCastException instead of arriving as null.
        /// </summary>
        public static Func<object[], T> CreateNewObject<T>(ConstructorInfo ci) {
            var parameters = Expression.Parameter(typeof(object[]), "parameters");
            var paramsValues = ci.GetParameters()
                .Select((p, i) => Expression.Convert(Expression.ArrayIndex(parameters, Expression.Constant(i)), p.ParameterType))
                .ToArray();
            var instance = Expression.New(ci, paramsValues);
            return Expression.Lambda<Func<object[], T>>(instance, parameters).Compile();
        }

        /// <summary>
        /// Create a getter for the <see cref="PropertyInfo"/> or <see cref="FieldInfo"/>.
        /// </summary>
        /// <typeparam name="T">The type of member.</typeparam>
        /// <param name="type">The type of instance.</param>
        /// <param name="memberInfo">The member info of property or field.</param>
        /// <returns>A getter delegate.</returns>
        public static Func<object, T> CreateGetter<T>(Type type, MemberInfo memberInfo) {
            if(memberInfo == null)
                throw new ArgumentNullException("memberInfo");
            // A write-only property yields null instead of a getter, so callers must check the
            // result.
            if(memberInfo is PropertyInfo propertyInfo && !propertyInfo.CanRead)
                return null;
            var target = Expression.Parameter(typeof(object), "obj");
            Expression body = Expression.MakeMemberAccess(Expression.Convert(target, memberInfo.DeclaringType), memberInfo);
            // Converting to T lets a caller ask for object and receive a value-typed member boxed.
            return Expression.Lambda<Func<object, T>>(Expression.Convert(body, typeof(T)), target).Compile();
        }

        /// <summary>
        /// Create a setter the the <see cref="PropertyInfo"/> or <see cref="FieldInfo"/>.
        /// </summary>
        /// <typeparam name="T">the type of member.</typeparam>
        /// <param name="type">the type of instance.</param>
        /// <param name="memberInfo">the member info of property or field.</param>
        /// <returns>A setter delegate.</returns>
        public static Action<object, T> CreateSetter<T>(Type type, MemberInfo memberInfo) {
            if(memberInfo == null)
                throw new ArgumentNullException("memberInfo");
            var fieldInfo = memberInfo as FieldInfo;
            var propertyInfo = memberInfo as PropertyInfo;
            // A read-only property yields null instead of a setter, so callers must check the
            // result.
            if(propertyInfo != null && !propertyInfo.CanWrite)
                return null;
            var memberType = memberInfo is PropertyInfo ? propertyInfo.PropertyType : fieldInfo.FieldType;
            var target = Expression.Parameter(typeof(object), "obj");
            var value = Expression.Parameter(typeof(object), "value");
            // The value is only unboxed, never numerically converted: a boxed long written to an
            // int member throws InvalidCastException.
            var body = Expression.Assign(
                memberInfo is PropertyInfo
                    ? Expression.Property(Expression.Convert(target, type), propertyInfo)
                    : Expression.Field(Expression.Convert(target, type), fieldInfo),
                Expression.ConvertChecked(value, memberType));
            return Expression.Lambda<Action<object, T>>(Expression.Convert(body, typeof(object)), target, value).Compile();
        }

        /// <summary>
        /// Create a array getter delegate.
        /// </summary>
        /// <param name="type">The type of target array.</param>
        /// <returns>A array getter delegate.</returns>
        public static Func<object, int, object> CreateArrayGetter(Type type) {
            // The type must be a one-dimensional array type. An index outside its bounds throws
            // IndexOutOfRangeException, and the element is boxed for the object result.
            var target = Expression.Parameter(typeof(object), "target");
            var index = Expression.Parameter(typeof(int), "index");
            return Expression.Lambda<Func<object, int, object>>(
                Expression.Convert(
                    Expression.ArrayIndex(Expression.Convert(target, type), index),
                    typeof(object)), target, index)
                .Compile();
        }

        /// <summary>
        /// Create a array setter delegate.
        /// </summary>
        /// <param name="type">Type of target array.</param>
        /// <returns>A array setter delegate.</returns>
        public static Action<object, int, object> CreateArraySetter(Type type) {
            var target = Expression.Parameter(typeof(object), "target");
            var index = Expression.Parameter(typeof(int), "index");
            var value = Expression.Parameter(typeof(object), "value");
            return Expression.Lambda<Action<object, int, object>>(
                Expression.Assign(
                    Expression.ArrayAccess(Expression.Convert(target, type), index),
                    Expression.Convert(value, type.GetElementType())),
                target, index, value)
                .Compile();
        }

        private static Expression CastIfNeed(Expression expression, Type targetType) {
            var original = expression.Type;
            if(targetType != typeof(object)) {
                if(original == targetType || (!original.IsValueType && targetType.IsAssignableFrom(original)))
                    return expression;
            }
            // A value type is unboxed, which throws on null or a wrong type. A reference type uses
            // as, so a wrong type becomes null instead of throwing.
            if(targetType.IsValueType)
                return Expression.Convert(expression, targetType); // unbox
            else
                return Expression.TypeAs(expression, targetType); // transform
        }
    }
}
