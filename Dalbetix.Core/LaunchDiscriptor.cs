namespace Dalbetix.Core
{
    using ICSharpCode.Core;

    /// <summary>
    /// The launch-able window in one certain usage discriptor.
    /// </summary>
    public sealed class LaunchDiscriptor
    {
        /// <summary>
        /// The source codon of this instance.
        /// </summary>
        public readonly Codon Codon;

        /// <summary>
        /// The ower of this instance.
        /// </summary>
        public readonly object Owner;

        #region Variables

        /// <summary>
        /// A certain ribbon button title.
        /// </summary>
        public readonly string Title;

        /// <summary>
        /// An image URI which is displayed in view.
        /// </summary>
        public readonly string ImageUri;

        /// <summary>
        /// The ID of the certain usage.
        /// This parameter should be certain and duplication-free,
        /// to the usage of launching the view without ribbon view available, i.e. in batch mode.
        /// </summary>
        string iD;

        /// <summary>
        /// The tier class indicates some specific functionality of some specific view instance.
        /// This parameter must be certain and exclusive,
        /// to force the ribbon to load certain batch menu with the compatible application codons.
        /// </summary>
        string @class;

        /// <summary>
        /// The ribbon tier class mentioned above must be belong to a certain ribbon base group,
        /// as defined in this parameter.
        /// This is special to the Ribbon tiers.
        /// </summary>
        string position;

        #endregion

        /// <summary>
        /// The tier class indicates some specific functionality of some specific view instance.
        /// </summary>
        public string Class { get { return this.@class; } private set { this.@class = value; } }

        /// <summary>
        /// This parameter indicates the position of the button to be load.
        /// </summary>
        public string Position { get { return this.position; } private set { this.position = value; } }

        /// <summary>
        /// The ID to the certain usage.
        /// This parameter should be certain and duplication-free,
        /// to the usage of launching the view without ribbon view available, i.e. in batch mode.
        /// </summary>
        public string ID { get { return this.iD; } private set { this.iD = value; } }

        /// <summary>
        /// Initializes a new instance of the <see cref="LaunchDiscriptor"/> class.
        /// </summary>
        /// <param name="codon">
        /// The codon
        /// </param>
        /// <param name="owner">
        /// The owner.
        /// </param>
        public LaunchDiscriptor(Codon codon, object owner)
        {
            // The codon is stored as passed, with no null check, so callers must not rely on this
            // type to reject a missing codon. Since Codon is readonly, this constructor is the
            // only place it can be set.
            this.Codon = codon;
            // Owner accepts any object, including null, and is also fixed for the life of the
            // instance. Title and ImageUri are readonly and not set here, so they stay null. ID,
            // Class and Position start null and have only private setters.
            this.Owner = owner;
        }
    }
}
