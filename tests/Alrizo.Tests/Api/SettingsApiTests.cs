using Alrizo.Api.Controllers;
using Alrizo.Objects;
using Microsoft.Extensions.Options;
using Xunit;

namespace Alrizo.Tests.Api
{
    public class SettingsApiTests
    {
        [Fact]
        public void GetReturnsTheUISettings()
        {
            var settings = new UISettings { TestMode = true };

            var result = new SettingsController(Options.Create(settings)).Get();

            Assert.Same(settings, result.Value);
        }
    }
}
