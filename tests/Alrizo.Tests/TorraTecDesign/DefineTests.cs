using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.IO;
using Alrizo.CodeDom;
using Microsoft.CSharp;
using Xunit;

namespace Alrizo.Tests.TorraTecDesign
{
    public class DefineTests
    {
        [Fact]
        public void EnumValuesAreWrittenByMemberByFlagsOrAsACastNumber()
        {
            Assert.Equal("global::System.DayOfWeek.Friday", Write(Define.GetEnumValueExpression(DayOfWeek.Friday, true)));
            Assert.Equal("(System.AttributeTargets.Class | System.AttributeTargets.Method)",
                Write(Define.GetEnumValueExpression(AttributeTargets.Class | AttributeTargets.Method)));
            Assert.Equal("((System.DayOfWeek)(9))", Write(Define.GetEnumValueExpression((DayOfWeek)9)));
        }

        [Fact]
        public void OnlyValuesOffTheirDefaultAreSerialized()
        {
            var settings = new Settings { Count = 2 };

            Assert.False(Define.ShouldSerializeValue(typeof(Settings).GetProperty(nameof(Settings.Enabled)), settings));
            Assert.True(Define.ShouldSerializeValue(typeof(Settings).GetProperty(nameof(Settings.Count)), settings));
            Assert.False(Define.ShouldSerializeValue(typeof(Settings).GetProperty(nameof(Settings.Label)), settings));
            Assert.Equal("((long)(2))", Write(Define.PropertyRightValue(null, 2, typeof(long))));
            Assert.Equal("System.TimeSpan.FromTicks(600000000)", Write(Define.CreateCodePrimitiveExpression(TimeSpan.FromMinutes(1))));
        }

        private static string Write(CodeExpression expression)
        {
            using (var writer = new StringWriter())
            {
                new CSharpCodeProvider().GenerateCodeFromExpression(expression, writer, new CodeGeneratorOptions());
                return writer.ToString();
            }
        }

        private sealed class Settings
        {
            [DefaultValue(true)]
            public bool Enabled { get; set; } = true;

            [DefaultValue(0)]
            public int Count { get; set; }

            public string Label { get; set; }
        }
    }
}
