/*
 * Pairs an aggregate attribute, whose value is read, with the basic attribute that receives it in
 * the next state, plus how many further states back (Lag) the value comes from.
 */
namespace DexiLibrary
{
    public class DexiDynaLink
    {
        private DexiAttribute fAttribute;
        private DexiAttribute fDynaLink;
        private int fLag;

        public DexiDynaLink(DexiAttribute aAttribute, DexiAttribute aDynaLink, int aLag = 0)
        {
            fAttribute = aAttribute;
            fDynaLink = aDynaLink;
            fLag = aLag;
        }

        public DexiAttribute Attribute { get { return fAttribute; } }
        public DexiAttribute DynaLink { get { return fDynaLink; } }
        public int Lag { get { return fLag; } }
    }
}
