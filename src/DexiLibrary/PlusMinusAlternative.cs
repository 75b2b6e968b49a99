/*
 * A value-type pair of an alternative and an integer that defaults to 0; as a struct, each copy
 * carries its own Value.
 */
namespace DexiLibrary
{
    public struct PlusMinusAlternative
    {
        private DexiAlternative fAlternative;
        private int fValue;

        public PlusMinusAlternative(DexiAlternative aAlternative, int aValue = 0)
        {
            fAlternative = aAlternative;
            fValue = aValue;
        }

        public DexiAlternative Alternative { get { return fAlternative; } set { fAlternative = value; } }
        public int Value { get { return fValue; } set { fValue = value; } }
    }
}
