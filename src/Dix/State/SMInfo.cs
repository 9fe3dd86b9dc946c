namespace TordeRio.Dix.State
{
	/// <summary>
	/// Summary description for SMInfo.
	/// </summary>
	class SMInfo
	{
		public SMInfo()
		{
		}

		/// <summary>
		/// Plain data holder with no behaviour.
		/// </summary>
		public string StatemachineId;
		public string Name;
	}
}
