namespace Zenrario.AVStreams
{
	/// <summary>
	/// Summary description for IProcessInformation.
	/// </summary>
	public interface IProcessInformation
	{
		/// <summary>
		/// Set percentage of complete task
		/// </summary>
		decimal PercentageComplete {set;}

		/// <summary>
		/// Values starting with "~" are passed as keys, such as "~SCANNING_AUDIO".
		/// </summary>
		string ProgressDescription {set;}

		/// <summary>
		/// Should the total progress bar be affected or the work of this job?
		/// </summary>
		bool AddTotalProgress {get;set;}
	}
}
