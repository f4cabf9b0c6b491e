namespace MobileFramework.OnPlatform
{
    public class AssemblyInfo
    {
        public string Name { get; set; }

        public string FullName { get; set; }

        public string Version { get; set; }
    }
}
