using System;
using Alrizo.Studio.Configurator.Design;
using Alrizo.Task.DeployManagement.DataModel;
using Xunit;

namespace Alrizo.Tests.Services
{
    public class ManagementServiceTests
    {
        [Fact]
        public void SaPasswordUpdate_StoresASaltedHash_AndKeepsTheUsersDetails()
        {
            using (var view = new ManagementServiceView())
            {
                var sa = new User { UserId = "sa", FirstName = "System", Email = "sa@localhost" };
                var first = view.GetArguments("UPDATE", "n3w-Pass", sa);
                var second = view.GetArguments("UPDATE", "n3w-Pass", sa);

                var stored = (string)first["PASSWORD"];
                Assert.DoesNotContain("n3w-Pass", stored);
                // 16 bytes of salt and a 32-byte hash.
                Assert.Equal(48, Convert.FromBase64String(stored).Length);
                // A fresh salt each time: the same password never stores the same way twice.
                Assert.NotEqual(stored, second["PASSWORD"]);
                Assert.Equal("sa", first["USER_ID"]);
                Assert.Equal("System", first["FIRST_NAME"]);
                Assert.Equal("", first["LAST_NAME"]);
                Assert.Equal("sa@localhost", first["EMAIL"]);
            }
        }

        [Fact]
        public void SaSelect_AsksOnlyForTheSaUser()
        {
            using (var view = new ManagementServiceView())
            {
                var args = view.GetArguments("SELECT", null);
                Assert.Equal("sa", args["USER_ID"]);
                Assert.False(args.Contains("PASSWORD"));
            }
        }
    }
}
