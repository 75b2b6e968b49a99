/*
 * Bundles a number, a checked flag, two indices with paired name strings, a class count and a
 * decomposer into one record. Every property simply stores or returns its field, with no
 * validation or link between members, so they can be set in any order.
 */
using System;
using DexiLibrary;

namespace DexiWin
{
    public class DecompositionObject
    {
        /// <summary>
        /// Unassigned, the Int32 fields read 0, the Boolean false, and the strings and decomposer
        /// null.
        /// </summary>
        private Int32 _number;
        private Boolean _checked;
        private Int32 _index1;
        private Int32 _index2;
        private String _attName1;
        private String _attName2;
        private Int32 _classes;
        private DexMatrixDecomposer _decomposer;

        public Int32 Number
        {
            get
            {
                return _number;
            }

            set
            {
                _number = value;
            }
        }
        public Boolean Checked
        {
            get
            {
                return _checked;
            }

            set
            {
                _checked = value;
            }
        }
        public Int32 Index1
        {
            get
            {
                return _index1;
            }

            set
            {
                _index1 = value;
            }
        }
        /// <summary>
        /// Neither index is range-checked, so negative values are stored and returned unchanged.
        /// </summary>
        public Int32 Index2
        {
            get
            {
                return _index2;
            }

            set
            {
                _index2 = value;
            }
        }
        public String AttName1
        {
            get
            {
                return _attName1;
            }

            set
            {
                _attName1 = value;
            }
        }
        /// <summary>
        /// Null or empty names are accepted as given.
        /// </summary>
        public String AttName2
        {
            get
            {
                return _attName2;
            }

            set
            {
                _attName2 = value;
            }
        }
        public Int32 Classes
        {
            get
            {
                return _classes;
            }

            set
            {
                _classes = value;
            }
        }
        /// <summary>
        /// Returns null until a decomposer is assigned.
        /// </summary>
        public DexMatrixDecomposer Decomposer
        {
            get
            {
                return _decomposer;
            }

            set
            {
                _decomposer = value;
            }
        }
    }
}
