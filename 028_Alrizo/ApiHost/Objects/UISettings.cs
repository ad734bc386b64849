// Settings of the order screens, read from the "UISettings" section of appsettings.json (GET api/settings).
namespace Alrizo.Objects
{
    public class UISettings
    {
        /// <summary>Status requests change the order at once instead of waiting for the ordering system's answer.</summary>
        public bool TestMode { get; set; }
    }
}
