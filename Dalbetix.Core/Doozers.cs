/*
 * Add-in tree builders that wrap each codon together with its caller in a descriptor, one kind for
 * launch items and one for workbench pads; HandleConditions returns false for both.
 */
using System.Collections;
using ICSharpCode.Core;

namespace Dalbetix.Core
{
    public class LaunchDoozer : IDoozer
    {

        #region IDoozer Members

        public object BuildItem(object caller, Codon codon, ArrayList subItems)
        {
            return new LaunchDiscriptor(codon, caller);
        }

        public bool HandleConditions
        {
            get { return false; }
        }

        #endregion
    }

    public class WorkbenchPadDoozer : IDoozer
    {

        #region IDoozer Members

        public object BuildItem(object caller, Codon codon, ArrayList subItems)
        {
            return new WorkbenchPadDiscriptor(codon, caller);
        }

        public bool HandleConditions
        {
            get { return false; }
        }

        #endregion
    }

    /// <summary>
    /// A read-only pair of the codon that defined the pad and the object that requested the build.
    /// </summary>
    public sealed class WorkbenchPadDiscriptor
    {
        public readonly Codon Codon;
        public readonly object Owner;

        public WorkbenchPadDiscriptor(Codon codon, object owner)
        {
            Codon = codon;
            Owner = owner;
        }
    }
}
