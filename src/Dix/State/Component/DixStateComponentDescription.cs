/*
 * Fills the DixState component's description with a fixed id, the name "DixState" and a root path;
 * DixStateComponent passes this description to its base constructor.
 */
using System;
using TordeRio.Dix.Component;
using TordeRio.Dix.Interfaces.Component;

namespace TordeRio.Dix.State.Component
{
    /// <summary>
    /// Description of the DixState component.
    /// </summary>
    class DixStateComponentDescription : DixComponentDescription
    {
        //=================================================================================

        /// <summary>
        /// Default constructor
        /// </summary>
        public DixStateComponentDescription()
        {
            this.componentId = new Guid("6474EDB8-18D1-4fc9-85D7-BECEE83AA2ED");
            this.componentName = "DixState";
            // The escaped backslash stores the text Components\DixState.
            this.componentRoot = "Components\\DixState";
        }
    }
}
