namespace TordeRio.Dix.Interfaces.Installer
{
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.ServiceProcess;

    /// <summary>
    /// Result of system update sub part.
    /// </summary>
    [ComVisible(false)]
    public class SystemUpdateSubPartResult
    {
        /// <summary>
        /// Name of system part.
        /// </summary>
        /// <value>
        /// Name of system part.
        /// </value>
        public string Name { get; private set; }

        /// <summary>
        /// Additional information.
        /// </summary>
        /// <value>
        /// Additional information.
        /// </value>
        public string Info { get; private set; }

        /// <summary>
        /// State of system part.
        /// </summary>
        /// <value>
        /// State of system part.
        /// </value>
        public SystemUpdateState State { get; private set; }

        #region Constuctor

        //----------------------------------------------------------------------
        /// <summary>
        /// Constructor.
        /// </summary>
        public SystemUpdateSubPartResult(string name, string info, SystemUpdateState state)
        {
            // Values are set once here; the setters are private, so a sub-part result cannot
            // change after it is built.
            this.Name = name;
            this.Info = info;
            this.State = state;
        }

        #endregion
    }

    //=================================================================================

    /// <summary>
    /// Result of system update upload state.
    /// </summary>
    [ComVisible(false)]
    public class SystemUpdateResult
    {
        /// <summary>
        /// Result name.
        /// </summary>
        /// <value>
        /// Result name.
        /// </value>
        public string Name { get; private set; }

        /// <summary>
        /// List of sub parts.
        /// </summary>
        /// <value>
        /// List of sub parts.
        /// </value>
        public List<SystemUpdateSubPartResult> SubParts { get; private set; }

        #region Constuctor
        //----------------------------------------------------------------------
        /// <summary>
        /// Constructor with name of result.
        /// </summary>
        public SystemUpdateResult(string name)
        {
            // Only this constructor writes trace lines; the other two do not.
            System.Diagnostics.Trace.WriteLine("SystemUpdateResult - ctor");

            Name = name;
            // The capacity of 10 is only a starting size; the list grows as sub-parts are added.
            SubParts = new List<SystemUpdateSubPartResult>(10);

            System.Diagnostics.Trace.WriteLine("SystemUpdateResult - ctor done");
        }

        //----------------------------------------------------------------------
        /// <summary>
        /// Constructor with name, info and state.
        /// </summary>
        public SystemUpdateResult(string name, string info, SystemUpdateState state)
        {
            // The single sub-part takes the same name as the whole result.
            Name = name;

            SubParts = new List<SystemUpdateSubPartResult>(1);

            SystemUpdateSubPartResult subPart = new SystemUpdateSubPartResult(name, info, state);

            SubParts.Add(subPart);
        }
        #endregion

        //----------------------------------------------------------------------
        /// <summary>
        /// Add a sub part result.
        /// </summary>
        public void AddSubPartResult(string name, string info, SystemUpdateState state)
        {
            // The constructors always create the list, so this guard matters only if SubParts was
            // set to null from within the class.
            if (SubParts == null)
            {
                SubParts = new List<SystemUpdateSubPartResult>(1);
            }

            SystemUpdateSubPartResult subPart = new SystemUpdateSubPartResult(name, info, state);

            SubParts.Add(subPart);
        }
    }
}
