using System;
using System.Reflection;
using System.Linq;

namespace Alrizo.Task.Execution.Design.Extension {
	/// <summary>
	/// TaskExecutionDesignRuntime
	/// </summary>
	public static partial class Helper {
		/// <summary>
		/// 判断并获取操作特性
		/// </summary>
		/// <param name="method"></param>
		/// <param name="attribute"></param>
		/// <returns></returns>
		public static bool IsFEAction(MethodInfo method, out FEActionAttribute attribute) {
			// Only virtual, non-abstract methods carrying FEActionAttribute count as actions; the
			// attribute is still returned when the method fails that check.
			attribute = method.GetCustomAttributes(typeof(FEActionAttribute), true).FirstOrDefault() as FEActionAttribute;
			if (attribute == null) return false;
			if (!method.IsVirtual || method.IsAbstract)
				return false;
			return true;
		}

		/// <summary>
		/// 获取调用方法
		/// </summary>
		/// <param name="memberInfo"></param>
		/// <returns></returns>
		/// <remarks>可以是：FieldInfo、PropertyInfo、EventInfo、MethodInfo</remarks>
		public static MethodInfo GetMethod(MemberInfo memberInfo) {
			// 如果是字段，则判断该字段类型是否是委托，如果是则取委托的Invoke方法
			if (memberInfo is FieldInfo) {
				FieldInfo fieldInfo = memberInfo as FieldInfo;
				if (!fieldInfo.FieldType.IsSubclassOf(typeof(Delegate)))
					return null;
				return fieldInfo.FieldType.GetMethod("Invoke");
			}
			// 如果是属性，则判断该属性类型是否是委托，如果是则取委托的Invoke方法
			if (memberInfo is PropertyInfo) {
				PropertyInfo propertyInfo = memberInfo as PropertyInfo;
				if (!propertyInfo.PropertyType.IsSubclassOf(typeof(Delegate)))
					return null;
				return propertyInfo.PropertyType.GetMethod("Invoke");
			}
			// 如果是事件，则取该事件的raise方法
			if (memberInfo is EventInfo) {
				EventInfo evtInfo = memberInfo as EventInfo;
					// Without a raise method (as with events declared in C#) the Invoke method of the
					// event's delegate type is taken, as for fields and properties.
					return evtInfo.GetRaiseMethod() ?? evtInfo.EventHandlerType.GetMethod("Invoke");
			}
			// 如果是方法，则直接返回
			if (memberInfo is MethodInfo) 
				return memberInfo as MethodInfo;
			// 这种情况不处理
			return null;
		}

		/// <summary>
		/// Methods are compatible only with the same return type and exactly the same parameter
		/// types in the same order; parameter names and modifiers are not compared.
		/// </summary>
		public static bool IsCompatibleMethod(MethodInfo x, MethodInfo y) {
			var parameterInfos1 = x.GetParameters();
			var parameterInfos2 = y.GetParameters();
			if (parameterInfos1.Length != parameterInfos2.Length)
				return false;
			if (x.ReturnType != y.ReturnType)
				return false;
			for (int i = 0; i < parameterInfos1.Length; i++) {
				if (parameterInfos1[i].ParameterType != parameterInfos2[i].ParameterType) {
					return false;
				}
			}
			return true;
		}
	}
}
