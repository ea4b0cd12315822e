/*
 * Base class whose virtual Run returns true by default; its three string fields are never set
 * here.
 */
using System.Windows.Forms;
using Mul_Prompt;
using System.Resources;

namespace DorroVan.AddtionalFeature
{
    public class Feature_Base
    {
        public string PresetKeySaveFileName;
        public string SendScaleQueue;
        public string ScaleAddressFileName;

        public virtual bool Run() { return true; }

    }
}
