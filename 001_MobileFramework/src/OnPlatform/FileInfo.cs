/*
 * Holds product and file version details as plain settable properties, with nothing here filling
 * or checking them.
 */
namespace MobileFramework.OnPlatform
{
    public sealed class FileInfo
    {
        public bool IsPreRelease { get; set; }

        public string ProductName { get; set; }

        /// <summary>
        /// The numeric parts sit beside the ProductVersion and FileVersion strings as separate
        /// properties; nothing keeps the two forms consistent, so whoever fills the object must set
        /// both.
        /// </summary>
        public int ProductMinorPart { get; set; }

        public int ProductMajorPart { get; set; }

        public int ProductBuildPart { get; set; }

        public string OriginalFilename { get; set; }

        public string LegalTrademarks { get; set; }

        public string LegalCopyright { get; set; }

        public string Language { get; set; }

        public string ProductVersion { get; set; }

        public bool IsDebug { get; set; }

        public string InternalName { get; set; }

        public string FileVersion { get; set; }

        public string FileName { get; set; }

        public string FileDescription { get; set; }

        public int FileMinorPart { get; set; }

        public int FileMajorPart { get; set; }

        public int FileBuildPart { get; set; }

        public string CompanyName { get; set; }

        public string Comments { get; set; }
    }
}
