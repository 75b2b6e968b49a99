/*
 * Plain data holders: one keeps a category's index, name, check state and membership degree, the
 * other a name with required and actual integers. The only derived value is the membership text,
 * which is rounded before formatting; every other property simply reads or writes its backing
 * field.
 */
using System;
using DexiUtils;

namespace DexiWin
{
    // keep all relevant variables about a category in an object to be used in lists, etc.
    public class CategoryObject
    {
        private const int Rounding = 4;       // decimal digits to round membership values to
        private int index;
        private String name;
        private Boolean isChecked;
        /// <summary>
        /// Kept at full precision; rounding happens only when MembString is read, so later
        /// calculations on Membership lose nothing.
        /// </summary>
        private Double membership;
    
        public int Index
        {
            get { return index; }
            set { index = value; }
        }
        public String Name
        {
            get { return name; }
            set { name = value; }
        }
        public Boolean Checked
        {
            get { return isChecked; }
            set { isChecked = value; }
        }
        public Double Membership
        {
            get { return membership; }
            set { membership = value; }
        }
        public String MembString
        {
            // Rounds to four decimal digits first, then formats, so 0.123456 becomes 0.1235 before
            // Utils.FltToStr turns it into text.
            get { return Utils.FltToStr(RemObjects.Elements.RTL.Math.Round(membership, Rounding), false); }
        }
    }

    /// <summary>
    /// Holds no logic tying Required to Actual; any comparison between them is up to the caller.
    /// </summary>
    public class WeightObject
    {
        private String name;
        private int required;
        private int actual;

        public String Name
        {
            get { return name; }
            set { name = value; }
        }
        public int Required
        {
            get { return required; }
            set { required = value; }
        }
        public int Actual
        {
            get { return actual; }
            set { actual = value; }
        }        
    }
}
