using System;

namespace BMDS20
{
    /// <summary>
    /// Generic class to store the BMDS output values
    /// </summary>
    public class COutVars<T>
    {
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
        /// One slot per eOutVar entry; properties index by fixed position, so reordering the enum
        /// breaks the numeric indexes.
        /// </summary>
        private T[] aOutVars = new T[Enum.GetValues(typeof(eOutVar)).Length];

        public COutVars()
        {
            aOutVars = new T[Enum.GetValues(typeof(eOutVar)).Length];
        }

        /// <summary>
        /// Arguments fill slots in eOutVar order; more than six arguments throws.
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
                return aOutVars[0];
            }
            set
            {
                aOutVars[0] = value;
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
                return aOutVars[2];
            }
            set
            {
                aOutVars[2] = value;
            }
        }

        public T CodeName
        {
            get
            {
                return aOutVars[3];
            }
            set
            {
                aOutVars[3] = value;
            }
        }

        public T Marks
        {
            get
            {
                return aOutVars[4];
            }
            set
            {
                aOutVars[4] = value;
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
