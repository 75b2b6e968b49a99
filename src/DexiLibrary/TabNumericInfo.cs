/*
 * Records which numeric approximation models a tabular function supports, building its QQ1 and QQ2
 * models at construction.
 */
using DexiUtils;
using RemObjects.Elements.RTL;

namespace DexiLibrary
{
    class TabNumericInfo
    {
        public TabNumericInfo(DexiTabularFunction aFunct)
        {
            // Linear and QQ1 both start from whether the function can use weights, while QQ2
            // starts enabled.
            fLinear = aFunct.CanUseWeights();
            fQQ1 = aFunct.CanUseWeights();
            fQQ1Model = new DexiQQ1Model(aFunct);
            fQQ2 = true;
            fQQ2Model = new DexiQQ2Model(aFunct);
        }

        bool fLinear;
        bool fQQ1;
        bool fQQ2;
	    DexiQQ1Model fQQ1Model;
        DexiQQ2Model fQQ2Model;

        public bool Linear 
        {
            // A flag set to true still reads false while the QQ1 model is null; Linear depends on
            // that same model.
            get { return fLinear && fQQ1Model!=null; }
            set { fLinear = value; }
        }

        public bool QQ1
        {
            get { return fQQ1 && fQQ1Model!=null; }
            set { fQQ1 = value; }
        }

        public bool QQ2
        {
            get { return fQQ2 && fQQ2Model!=null; }
            set { fQQ2 = value; }
        }

        public DexiQQ1Model QQModel { get { return fQQ1Model; } }
        public DexiQQ2Model QQ2Model { get { return fQQ2Model; } }
    }

}
