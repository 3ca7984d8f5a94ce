/*
 * Holds the six fields named by eOutVar for one output variable in a single array of T; each
 * property reads or writes the array slot whose index is its field's enum value. The parser builds
 * COutVars<string> entries keyed by code name, fills Value from output lines, and starts capturing
 * a table when an entry's DataType is "Array", taking the table's column markers from Marks and
 * its header from Desc.
 */
using System;

namespace BMDS20
{
    /// <summary>
    /// Generic class to store the BMDS output values
    /// </summary>
    public class COutVars<T>
    {
        /// <summary>
        /// Each member's numeric value, 0 to 5, is the array index its property uses, so reordering
        /// members changes which slot a property reads. The array is sized from Enum.GetValues, so
        /// adding a member also adds a slot.
        /// </summary>
        public enum eOutVar
        {
            Desc,
            Value,
            DataType,
            CodeName,
            Marks,
            ForExport
        }
        /// <summary>
        /// One slot per eOutVar entry; each property reads the slot at its enum index, and the
        /// params constructor fills the slots in enum order.
        /// </summary>
        private T[] aOutVars = new T[Enum.GetValues(typeof(eOutVar)).Length];

        public COutVars()
        {
            aOutVars = new T[Enum.GetValues(typeof(eOutVar)).Length];
        }

        /// <summary>
        /// Arguments are copied into slots in order. For example, new COutVars&lt;string&gt;("a",
        /// "b") sets Desc to "a" and Value to "b" and leaves the other four at default(T). Passing
        /// more than six arguments runs past the array and throws IndexOutOfRangeException.
        /// </summary>
        public COutVars(params T[] asOuts)
        {
            aOutVars = new T[Enum.GetValues(typeof(eOutVar)).Length];
            for (int i = 0; i < asOuts.Length; i++)
            {
                aOutVars[i] = asOuts[i];
            }
           
        }

        public T Desc
        {
            get
            {
                return aOutVars[(int)eOutVar.Desc];
            }
            set
            {
                aOutVars[(int)eOutVar.Desc] = value;
            }
        }
        public T Value
        {
            get
            {
                return aOutVars[(int)eOutVar.Value];
            }
            set
            {
                aOutVars[(int)eOutVar.Value] = value;
            }
        }

        public T DataType
        {
            get
            {
                return aOutVars[(int)eOutVar.DataType];
            }
            set
            {
                aOutVars[(int)eOutVar.DataType] = value;
            }
        }

        public T CodeName
        {
            get
            {
                return aOutVars[(int)eOutVar.CodeName];
            }
            set
            {
                aOutVars[(int)eOutVar.CodeName] = value;
            }
        }

        public T Marks
        {
            get
            {
                return aOutVars[(int)eOutVar.Marks];
            }
            set
            {
                aOutVars[(int)eOutVar.Marks] = value;
            }
        }

        public T  ForExport
        {
            get
            {
                return aOutVars[(int)eOutVar.ForExport];
            }
            set
            {
                aOutVars[(int)eOutVar.ForExport] = value;
            }
        }

    }
}
