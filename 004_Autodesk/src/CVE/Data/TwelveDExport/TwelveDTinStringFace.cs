namespace Autodesk.CVE.Data.TwelveDExport
{
    public class TwelveDTinStringFace
    {
        #region Properties

        /// <summary>
        /// Triangle vertex A
        /// </summary>
        public int IndexA
        {
            get;
            set;
        }

        /// <summary>
        /// Triangle vertex B
        /// </summary>
        public int IndexB
        {
            get;
            set;
        }

        /// <summary>
        /// Triangle vertex C
        /// </summary>
        public int IndexC
        {
            get;
            set;
        }

        /// <summary>
        /// Triangle face A adjoining
        /// </summary>
        public int AdjoiningA
        {
            get;
            set;
        }

        /// <summary>
        /// Triangle face B adjoining
        /// </summary>
        public int AdjoiningB
        {
            get;
            set;
        }

        /// <summary>
        /// Triangle face C adjoining
        /// </summary>
        public int AdjoiningC
        {
            get;
            set;
        }

        /// <summary>
        /// Triangle vertex A reference string
        /// </summary>
        public string ReferenceA
        {
            get;
            set;
        }

        /// <summary>
        /// Triangle vertex B reference string
        /// </summary>
        public string ReferenceB
        {
            get;
            set;
        }

        /// <summary>
        /// Triangle vertex C reference string
        /// </summary>
        public string ReferenceC
        {
            get;
            set;
        }

        /// <summary>
        /// Triangle group code
        /// </summary>
        public string GroupCode
        {
            get;
            set;
        }

        #endregion
        #region Construction and Destruction

        /// <summary>
        /// Creates an invalid face
        /// </summary>
        public TwelveDTinStringFace()
        {
        }

        /// <summary>
        /// Create a triangle face for a given group code
        /// </summary>
        /// <param name="groupCode">Triangle group code</param>
        /// <param name="indexA">Triangle vertex A index</param>
        /// <param name="indexB">Triangle vertex B index</param>
        /// <param name="indexC">Triangle vertex C index</param>
        public TwelveDTinStringFace(string groupCode, int indexA, int indexB, int indexC)
        {
            this.GroupCode = groupCode;
            this.IndexA = indexA;
            this.IndexB = indexB;
            this.IndexC = indexC;
        }

        /// <summary>
        /// Create a triangle face for a given group code.
        /// </summary>
        /// <param name="groupCode">Triangle group code</param>
        /// <param name="indexA">Triangle vertex A index</param>
        /// <param name="indexB">Triangle vertex B index</param>
        /// <param name="indexC">Triangle vertex C index</param>
        /// <param name="referenceA">Triangle vertex A reference</param>
        /// <param name="referenceB">Triangle vertex B reference</param>
        /// <param name="referenceC">Triangle vertex C reference</param>
        public TwelveDTinStringFace(string groupCode, int indexA, int indexB, int indexC, string referenceA, string referenceB, string referenceC)
        {
            this.GroupCode = groupCode;
            this.IndexA = indexA;
            this.IndexB = indexB;
            this.IndexC = indexC;
            this.ReferenceA = referenceA;
            this.ReferenceB = referenceB;
            this.ReferenceC = referenceC;
        }

        /// <summary>
        /// Create a triangle face for a given group code
        /// </summary>
        /// <param name="groupCode">Triangle group code</param>
        /// <param name="indexA">Triangle vertex A index</param>
        /// <param name="indexB">Triangle vertex B index</param>
        /// <param name="indexC">Triangle vertex C index</param>
        /// <param name="adjoiningA">Adjoining triangle face A</param>
        /// <param name="adjoiningB">Adjoining triangle face B</param>
        /// <param name="adjoiningC">Adjoining triangle face C</param>
        public TwelveDTinStringFace(string groupCode, int indexA, int indexB, int indexC, int adjoiningA, int adjoiningB, int adjoiningC)
        {
            this.GroupCode = groupCode;
            this.IndexA = indexA;
            this.IndexB = indexB;
            this.IndexC = indexC;
            this.AdjoiningA = adjoiningA;
            this.AdjoiningB = adjoiningB;
            this.AdjoiningC = adjoiningC;
        }

        /// <summary>
        /// Create a triangle face for a given group code
        /// </summary>
        /// <param name="groupCode">Triangle group code</param>
        /// <param name="indexA">Triangle vertex A index</param>
        /// <param name="indexB">Triangle vertex B index</param>
        /// <param name="indexC">Triangle vertex C index</param>
        /// <param name="adjoiningA">Adjoining triangle face A</param>
        /// <param name="adjoiningB">Adjoining triangle face B</param>
        /// <param name="adjoiningC">Adjoining triangle face C</param>
        /// <param name="referenceA">Triangle vertex A reference</param>
        /// <param name="referenceB">Triangle vertex B reference</param>
        /// <param name="referenceC">Triangle vertex C reference</param>
        public TwelveDTinStringFace(string groupCode, int indexA, int indexB, int indexC, int adjoiningA, int adjoiningB, int adjoiningC, string referenceA, string referenceB, string referenceC)
        {
            this.GroupCode = groupCode;
            this.IndexA = indexA;
            this.IndexB = indexB;
            this.IndexC = indexC;
            this.AdjoiningA = adjoiningA;
            this.AdjoiningB = adjoiningB;
            this.AdjoiningC = adjoiningC;
            this.ReferenceA = referenceA;
            this.ReferenceB = referenceB;
            this.ReferenceC = referenceC;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public TwelveDTinStringFace(string groupCode)
        {
            this.GroupCode = groupCode;
        }
        #endregion
    }
}
