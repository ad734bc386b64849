using LinqToDB.Mapping;

namespace Alrizo.Task.DeployManagement.DataModel
{
    /// <summary>
    /// A user of the deploy management service: a row of its "User" table (DeployManagement.vmodel),
    /// read and written through the model's data accessors.
    /// </summary>
    public class User
    {
        [Column("USER_ID")]
        public string UserId { get; set; }

        /// <summary>The stored password: a salted hash (PasswordUtility.EncyptBase64).</summary>
        [Column("PASSWORD")]
        public string Password { get; set; }

        [Column("FIRST_NAME")]
        public string FirstName { get; set; }

        [Column("LAST_NAME")]
        public string LastName { get; set; }

        [Column("EMAIL")]
        public string Email { get; set; }

        [Column("DESCRIPTION")]
        public string Description { get; set; }

        [Column("ROLE")]
        public int Role { get; set; }
    }
}
