namespace system.storage
{
	public static class QuestManager
	{
		/// <summary>
		/// Set quest was not new any more.
		/// </summary>
		/// <param name="typeId">type Id of quest</param>
		public static void SetQuestNotNew(int typeId)
		{
			var list = LocalStorage.NotNewQuests;
			// Already recorded ids are skipped, so the list never holds duplicates and storage is
			// not rewritten.
			if (!list.Contains(typeId))
			{
				list.Add(typeId);
				LocalStorage.NotNewQuests = list;
			}
		}
	}
}
