/*
 * Holds a model's attributes in one array and exposes four of them as Name, Desc, Exec and
 * Plotter, at indexes 0 to 3 given by the modelAttr enum.
 */
namespace BMDS20
{
    public class CModelAttr<T>
    {
        private T[] aModelAttr;	// Model Attributes
        public enum modelAttr { Name, Desc, Exec, Plot };

        public CModelAttr()
        {
            // Reserves five slots, one more than the properties use.
            aModelAttr = new T[5];
        }
        /// <summary>
        /// Sizes the array to the arguments. Fewer than four arguments make the later properties
        /// throw IndexOutOfRangeException; two arguments, for example, leave Exec and Plotter
        /// unusable.
        /// </summary>
        public CModelAttr(params T[] asAttr)
        {
            int nLength = asAttr.Length;
            aModelAttr = new T[nLength];
            for (int ndx = 0; ndx < nLength; ndx++)
            {
                aModelAttr[ndx] = asAttr[ndx];
            }
        }//constructor

        public T Name
        {
            get { return aModelAttr[(int)modelAttr.Name]; }
            set { aModelAttr[(int)modelAttr.Name] = value;}
        }

        public T Desc
        {
            get { return aModelAttr[(int)modelAttr.Desc]; }
            set { aModelAttr[(int)modelAttr.Desc] = value; }
        }
        
        public T Exec
        {
            get { return aModelAttr[(int)modelAttr.Exec]; }
            set { aModelAttr[(int)modelAttr.Exec] = value; }
        }
        public T Plotter
        {
            get { return aModelAttr[(int)modelAttr.Plot]; }
            set { aModelAttr[(int)modelAttr.Plot] = value; }
        }
    }
}
