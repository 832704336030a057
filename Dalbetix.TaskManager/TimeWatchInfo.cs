using Csla;


namespace Dalbetix.TaskManager
{
	/// <summary>
	/// TimeWatchInfo business object.
	/// </summary>
	internal class TimeWatchInfo : ModelBase<TimeWatchInfo>
	{
		#region Properties


		#endregion

		#region Factory Methods



		#endregion
	}
}
