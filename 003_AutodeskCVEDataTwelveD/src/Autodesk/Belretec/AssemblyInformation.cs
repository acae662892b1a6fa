namespace Autodesk.Belretec
{
    class AssemblyInformation
    {
        public const string BuildTag = "";
        public const string Comments = "";
        public const string LegalTrademarks = "";
        public const string CompanyName = "Autodesk, Inc.";
        /// <summary>
        /// ProductVersion and FileVersion carry the same value, so change them together.
        /// </summary>
        public const string ProductVersion = "2027.0.0";
        public const string CopyrightNotice = "© Autodesk, Inc. 1998-2026. All rights reserved.";
        public const string ProductName = "12d Data Extension for Autodesk® Civil 3D®";
        public const string FileVersion = "2027.0.0";
    }
}
