using System;
using System.Linq.Expressions;
using System.Reflection;

namespace Alrizo.CodeDom
{
    /// <summary>
    /// Finds members of T from a lambda that calls them (checked by the compiler, unlike a name).
    /// </summary>
    public static class TypeFinder<T>
    {
        /// <summary>
        /// The method that the lambda's body calls: x => x.Add(null) gives T.Add.
        /// </summary>
        public static MethodInfo MethodInfo(Expression<Action<T>> call)
        {
            if (call.Body is MethodCallExpression methodCall)
                return methodCall.Method;
            throw new ArgumentException("The expression calls no method.", nameof(call));
        }
    }
}
