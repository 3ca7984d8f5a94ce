/*
 * Plain holder for one option variable's seven string attributes, sControlName through sSelection,
 * each exposed as a read-write property. One InitVariables overload clears all seven and the other
 * sets all seven at once.
 */
namespace BMDS20
{
    public class CVars
    {
        private string msControlName;
        private string msLabel;
        private string msValue;
        private string msDefault;
        private string msType;
        private string msControl;
        private string msSelection;

        public bool InitVariables()
        {
            // Resets every attribute to an empty string; always returns true.
            msControlName = "";
            msLabel = "";
            msValue = "";
            msDefault = "";
            msType = "";
            msControl = "";
            msSelection = "";
            return true;
        }

        public bool InitVariables(string spControlName, string spLabel, string spValue, string spDefault, string spType, string spControl, string spSelection)
        {
            // Each argument is copied into a new string built from its characters. A null argument
            // throws NullReferenceException from ToCharArray, leaving the fields before it already
            // set. Always returns true.
            msControlName = new string(spControlName.ToCharArray());
            msLabel = new string(spLabel.ToCharArray());
            msValue = new string(spValue.ToCharArray());
            msDefault = new string(spDefault.ToCharArray());
            msType = new string(spType.ToCharArray());
            msControl = new string(spControl.ToCharArray());
            msSelection = new string(spSelection.ToCharArray());
            return true;
        }

        /// <summary>
        /// The property setters, unlike InitVariables, store the given reference directly and
        /// accept null.
        /// </summary>
        public string sControlName
        {
            get { return (msControlName); }
            set { msControlName = value; }
        }
        public string sLabel
        {
            get { return (msLabel); }
            set { msLabel = value; }
        }

        public string sValue
        {
            get { return msValue; }
            set { msValue = value; }
        }

        public string sDefault
        {
            get { return (msDefault); }
            set { msDefault = value; }
        }

        public string sType
        {
            get { return (msType); }
            set { msType = value; }
        }
        public string sControl
        {
            get { return (msControl); }
            set { msControl = value; }
        }

        public string sSelection
        {
            get { return (msSelection); }
            set { msSelection = value; }
        }
    } //End of CVars
}//namespace
