using System;
using System.CodeDom;
using System.Reflection;

namespace Alrizo.CodeDom
{
    /// <summary>
    /// Factory of the CodeDom declarations that the Add* extensions attach to a namespace or a type.
    /// </summary>
    public static class Define
    {
        public static CodeTypeReference Type(string type)
        {
            return new CodeTypeReference(type);
        }

        public static CodeTypeReference Type(Type type)
        {
            return new CodeTypeReference(type);
        }

        public static CodeTypeDeclaration Class(string className)
        {
            return new CodeTypeDeclaration(className) { IsClass = true };
        }

        public static CodeTypeDeclaration Class(string className, TypeAttributes ma)
        {
            return new CodeTypeDeclaration(className) { IsClass = true, TypeAttributes = ma };
        }

        public static CodeTypeDeclaration Enum(string enumName)
        {
            return new CodeTypeDeclaration(enumName) { IsEnum = true };
        }

        public static CodeMemberEvent Event(string delegateType, MemberAttributes ma, string name)
        {
            return Event(new CodeTypeReference(delegateType), ma, name);
        }

        public static CodeMemberEvent Event(Type delegateType, MemberAttributes ma, string name)
        {
            return Event(new CodeTypeReference(delegateType), ma, name);
        }

        private static CodeMemberEvent Event(CodeTypeReference delegateType, MemberAttributes ma, string name)
        {
            return new CodeMemberEvent { Type = delegateType, Attributes = ma, Name = name };
        }

        public static CodeMemberField Field(MemberAttributes ma, Type fieldType, string name)
        {
            return Field(ma, new CodeTypeReference(fieldType), name);
        }

        public static CodeMemberField Field(MemberAttributes ma, CodeTypeReference fieldType, string name)
        {
            return new CodeMemberField(fieldType, name) { Attributes = ma };
        }

        public static CodeMemberProperty Property(string propertyType, MemberAttributes ma, string name)
        {
            return Property(new CodeTypeReference(propertyType), ma, name);
        }

        public static CodeMemberProperty Property(Type propertyType, MemberAttributes ma, string name)
        {
            return Property(new CodeTypeReference(propertyType), ma, name);
        }

        /// <summary>
        /// A property with both accessors and no statements (the caller fills them, or an interface
        /// writes them without a body).
        /// </summary>
        public static CodeMemberProperty Property(CodeTypeReference propertyType, MemberAttributes ma, string name)
        {
            return new CodeMemberProperty { Type = propertyType, Attributes = ma, Name = name, HasGet = true, HasSet = true };
        }

        public static CodeMemberProperty Property(string propertyType, MemberAttributes ma, string name,
            CodeStatement[] getStatements, params CodeStatement[] setStatements)
        {
            return Property(new CodeTypeReference(propertyType), ma, name, getStatements, setStatements);
        }

        public static CodeMemberProperty Property(Type propertyType, MemberAttributes ma, string name,
            CodeStatement[] getStatements, params CodeStatement[] setStatements)
        {
            return Property(new CodeTypeReference(propertyType), ma, name, getStatements, setStatements);
        }

        /// <summary>
        /// A property with a getter of the given statements, and a setter when set statements are given.
        /// </summary>
        public static CodeMemberProperty Property(CodeTypeReference propertyType, MemberAttributes ma, string name,
            CodeStatement[] getStatements, params CodeStatement[] setStatements)
        {
            var property = new CodeMemberProperty { Type = propertyType, Attributes = ma, Name = name, HasGet = true };
            if (getStatements != null)
                property.GetStatements.AddRange(getStatements);
            if (setStatements != null && setStatements.Length > 0)
            {
                property.HasSet = true;
                property.SetStatements.AddRange(setStatements);
            }
            return property;
        }

        public static CodeMemberProperty GetProperty(Type propertyType, MemberAttributes ma, string name, params CodeStatement[] statements)
        {
            return GetProperty(new CodeTypeReference(propertyType), ma, name, statements);
        }

        public static CodeMemberProperty GetProperty(CodeTypeReference propertyType, MemberAttributes ma, string name, params CodeStatement[] statements)
        {
            var property = new CodeMemberProperty { Type = propertyType, Attributes = ma, Name = name, HasGet = true };
            if (statements != null)
                property.GetStatements.AddRange(statements);
            return property;
        }

        /// <summary>
        /// A reference to an instance method, by its name and (for a generic method) its type arguments;
        /// the caller sets the TargetObject.
        /// </summary>
        public static CodeMethodReferenceExpression Invoke(MethodInfo method)
        {
            return MethodReference(null, method);
        }

        /// <summary>
        /// A reference to a static method, on its declaring type.
        /// </summary>
        public static CodeMethodReferenceExpression StaticInvoke(MethodInfo method)
        {
            return MethodReference(new CodeTypeReferenceExpression(method.DeclaringType), method);
        }

        private static CodeMethodReferenceExpression MethodReference(CodeExpression target, MethodInfo method)
        {
            if (method == null)
                throw new ArgumentNullException(nameof(method));
            var reference = new CodeMethodReferenceExpression(target, method.Name);
            if (method.IsGenericMethod)
            {
                foreach (var argument in method.GetGenericArguments())
                    reference.TypeArguments.Add(new CodeTypeReference(argument));
            }
            return reference;
        }

        /// <summary>
        /// The expression of an enum value: Type.Member, or members joined by | for a flags value that
        /// no single member names. With global, the type is written from the global namespace.
        /// </summary>
        public static CodeExpression GetEnumValueExpression(Enum value, bool global = false)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            var enumType = value.GetType();
            var typeRef = new CodeTypeReference(enumType, global ? CodeTypeReferenceOptions.GlobalReference : 0);
            var typeExpr = new CodeTypeReferenceExpression(typeRef);
            if (System.Enum.IsDefined(enumType, value))
                return new CodeFieldReferenceExpression(typeExpr, value.ToString());

            var text = value.ToString();
            if (enumType.IsDefined(typeof(FlagsAttribute), false) && !char.IsDigit(text[0]) && text[0] != '-')
            {
                CodeExpression result = null;
                foreach (var name in text.Split(new[] { ", " }, StringSplitOptions.None))
                {
                    CodeExpression member = new CodeFieldReferenceExpression(typeExpr, name);
                    result = result == null ? member
                        : new CodeBinaryOperatorExpression(result, CodeBinaryOperatorType.BitwiseOr, member);
                }
                return result;
            }
            // A value that no member names: the number cast to the enum.
            var number = Convert.ChangeType(value, System.Enum.GetUnderlyingType(enumType));
            return new CodeCastExpression(typeRef, new CodePrimitiveExpression(number));
        }

        /// <summary>
        /// Whether the property's value on the component is to be written: a [DefaultValue] property
        /// only when its value differs from the default; any other one when it is not null.
        /// </summary>
        public static bool ShouldSerializeValue(PropertyInfo property, object component)
        {
            var value = property.GetValue(component, null);
            var defaultValue = (System.ComponentModel.DefaultValueAttribute)System.Attribute.GetCustomAttribute(
                property, typeof(System.ComponentModel.DefaultValueAttribute));
            if (defaultValue != null)
                return !Equals(value, defaultValue.Value);
            return value != null;
        }

        /// <summary>
        /// The expression that gives the property of the given type the value (the right side of
        /// its assignment).
        /// </summary>
        public static CodeExpression PropertyRightValue(PropertyInfo property, object value, Type type)
        {
            if (value == null)
                return new CodePrimitiveExpression(null);
            if (value is Enum e)
                return GetEnumValueExpression(e);
            var expr = CreateCodePrimitiveExpression(value);
            // A value of another primitive type than the property's is cast to it.
            var valueType = value.GetType();
            if (type != null && type != valueType && type != typeof(object) && expr is CodePrimitiveExpression
                && Nullable.GetUnderlyingType(type) != valueType)
                return new CodeCastExpression(type, expr);
            return expr;
        }

        /// <summary>
        /// The expression of a constant value: a primitive or string literal, an enum member, a
        /// TimeSpan or DateTime built from its ticks, a Type as typeof.
        /// </summary>
        public static CodeExpression CreateCodePrimitiveExpression(object value)
        {
            switch (value)
            {
                case null:
                    return new CodePrimitiveExpression(null);
                case Enum e:
                    return GetEnumValueExpression(e);
                case Type t:
                    return new CodeTypeOfExpression(t);
                case TimeSpan ts:
                    return new CodeMethodInvokeExpression(new CodeTypeReferenceExpression(typeof(TimeSpan)),
                        nameof(TimeSpan.FromTicks), new CodePrimitiveExpression(ts.Ticks));
                case DateTime dt:
                    return new CodeObjectCreateExpression(typeof(DateTime), new CodePrimitiveExpression(dt.Ticks),
                        GetEnumValueExpression(dt.Kind));
                case decimal _:
                case string _:
                case char _:
                case bool _:
                    return new CodePrimitiveExpression(value);
            }
            if (value.GetType().IsPrimitive)
                return new CodePrimitiveExpression(value);
            // Any other value is written as its text, converted back by its type converter.
            var converter = System.ComponentModel.TypeDescriptor.GetConverter(value.GetType());
            var getConverter = new CodeMethodInvokeExpression(
                new CodeTypeReferenceExpression(typeof(System.ComponentModel.TypeDescriptor)),
                nameof(System.ComponentModel.TypeDescriptor.GetConverter), new CodeTypeOfExpression(value.GetType()));
            return new CodeCastExpression(value.GetType(), new CodeMethodInvokeExpression(getConverter,
                "ConvertFromInvariantString", new CodePrimitiveExpression(converter.ConvertToInvariantString(value))));
        }

        /// <summary>
        /// The declaration of a method parameter; a by-ref type is declared by its element type (the
        /// caller sets the direction).
        /// </summary>
        public static CodeParameterDeclarationExpression ParameterDeclaration(ParameterInfo parameter)
        {
            var type = parameter.ParameterType;
            if (type.IsByRef)
                type = type.GetElementType();
            return new CodeParameterDeclarationExpression(new CodeTypeReference(type), parameter.Name);
        }
    }
}
