namespace NSDailyActivitySystem
{
	/// <summary>
	/// The activeness points gathered from claimed daily tasks, saved as they change.
	/// </summary>
	class ActiveScore
	{
		const string Key = "Key_DailyActiveScore";
		int _score;

		public int score
		{
			get { return _score; }
			set
			{
				_score = value;
				PlayerData.SetInt(Key, value);
			}
		}

		public void Load()
		{
			_score = PlayerData.GetInt(Key, 0);
		}

		public void Clear()
		{
			score = 0;
		}
	}
}
