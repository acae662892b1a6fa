using System.Collections.Generic;

namespace Autodesk.CVE.Data.TwelveDExport
{
    /// <summary>
    /// The models a TwelveDWriter writes, in the order they were added.
    /// </summary>
    public class TwelveDData
    {
        private readonly List<TwelveDModel> _models = new();

        public int ModelCount { get => _models.Count; }

        public TwelveDModel this[int index] { get => _models[index]; }

        public int AddModel(TwelveDModel model)
        {
            _models.Add(model);
            return _models.Count;
        }
    }
}
