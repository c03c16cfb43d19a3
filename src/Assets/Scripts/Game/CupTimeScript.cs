/*
 * The time table of all levels: the play time a level starts with and the time that has to be left
 * on the clock at the goal for one, two or three cups (cup 3 needs the fastest game).
 */
public static class CupTimeScript
{
	public class CupTimes
	{
		public int cup1time;
		public int cup2time;
		public int cup3time;
	}

	private const int HIGHEST_CHAPTER = 10;
	private const int HIGHEST_LEVEL = 10;

	private const int MAX_PLAY_TIME = 0;
	private const int CUP1_TIME = 1;
	private const int CUP2_TIME = 2;
	private const int CUP3_TIME = 3;

	//seconds per chapter and level: { max play time, cup 1, cup 2, cup 3 }
	private static readonly int[,,] levelTimes =
	{
		// chapter 1
		{
			{  60,  5, 20, 30 }, // level 1
			{  64,  5, 20, 30 }, // level 2
			{  68,  5, 20, 35 }, // level 3
			{  72,  5, 20, 35 }, // level 4
			{  76, 10, 25, 40 }, // level 5
			{  80, 10, 25, 40 }, // level 6
			{  84, 10, 25, 40 }, // level 7
			{  88, 10, 25, 45 }, // level 8
			{  92, 10, 30, 45 }, // level 9
			{  96, 10, 30, 50 }  // level 10
		},
		// chapter 2
		{
			{  68,  5, 20, 35 }, // level 1
			{  72,  5, 20, 35 }, // level 2
			{  76, 10, 25, 40 }, // level 3
			{  80, 10, 25, 40 }, // level 4
			{  84, 10, 25, 40 }, // level 5
			{  88, 10, 25, 45 }, // level 6
			{  92, 10, 30, 45 }, // level 7
			{  96, 10, 30, 50 }, // level 8
			{ 100, 10, 30, 50 }, // level 9
			{ 104, 10, 30, 50 }  // level 10
		},
		// chapter 3
		{
			{  76, 10, 25, 40 }, // level 1
			{  80, 10, 25, 40 }, // level 2
			{  84, 10, 25, 40 }, // level 3
			{  88, 10, 25, 45 }, // level 4
			{  92, 10, 30, 45 }, // level 5
			{  96, 10, 30, 50 }, // level 6
			{ 100, 10, 30, 50 }, // level 7
			{ 104, 10, 30, 50 }, // level 8
			{ 108, 10, 30, 55 }, // level 9
			{ 112, 10, 35, 55 }  // level 10
		},
		// chapter 4
		{
			{  84, 10, 25, 40 }, // level 1
			{  88, 10, 25, 45 }, // level 2
			{  92, 10, 30, 45 }, // level 3
			{  96, 10, 30, 50 }, // level 4
			{ 100, 10, 30, 50 }, // level 5
			{ 104, 10, 30, 50 }, // level 6
			{ 108, 10, 30, 55 }, // level 7
			{ 112, 10, 35, 55 }, // level 8
			{ 116, 10, 35, 60 }, // level 9
			{ 120, 10, 35, 60 }  // level 10
		},
		// chapter 5
		{
			{  92, 10, 30, 45 }, // level 1
			{  96, 10, 30, 50 }, // level 2
			{ 100, 10, 30, 50 }, // level 3
			{ 104, 10, 30, 50 }, // level 4
			{ 108, 10, 30, 55 }, // level 5
			{ 112, 10, 35, 55 }, // level 6
			{ 116, 10, 35, 60 }, // level 7
			{ 120, 10, 35, 60 }, // level 8
			{ 124, 10, 35, 60 }, // level 9
			{ 128, 15, 40, 65 }  // level 10
		},
		// chapter 6
		{
			{ 100, 10, 30, 50 }, // level 1
			{ 104, 10, 30, 50 }, // level 2
			{ 108, 10, 30, 55 }, // level 3
			{ 112, 10, 35, 55 }, // level 4
			{ 116, 10, 35, 60 }, // level 5
			{ 120, 10, 35, 60 }, // level 6
			{ 124, 10, 35, 60 }, // level 7
			{ 128, 15, 40, 65 }, // level 8
			{ 132, 15, 40, 65 }, // level 9
			{ 136, 15, 40, 70 }  // level 10
		},
		// chapter 7
		{
			{ 108, 10, 30, 55 }, // level 1
			{ 112, 10, 35, 55 }, // level 2
			{ 116, 10, 35, 60 }, // level 3
			{ 120, 10, 35, 60 }, // level 4
			{ 124, 10, 35, 60 }, // level 5
			{ 128, 15, 40, 65 }, // level 6
			{ 132, 15, 40, 65 }, // level 7
			{ 136, 15, 40, 70 }, // level 8
			{ 140, 15, 40, 70 }, // level 9
			{ 144, 15, 45, 70 }  // level 10
		},
		// chapter 8
		{
			{ 116, 10, 35, 60 }, // level 1
			{ 120, 10, 35, 60 }, // level 2
			{ 124, 10, 35, 60 }, // level 3
			{ 128, 15, 40, 65 }, // level 4
			{ 132, 15, 40, 65 }, // level 5
			{ 136, 15, 40, 70 }, // level 6
			{ 140, 15, 40, 70 }, // level 7
			{ 144, 15, 45, 70 }, // level 8
			{ 148, 15, 45, 75 }, // level 9
			{ 152, 15, 45, 75 }  // level 10
		},
		// chapter 9
		{
			{ 124, 10, 35, 60 }, // level 1
			{ 128, 15, 40, 65 }, // level 2
			{ 132, 15, 40, 65 }, // level 3
			{ 136, 15, 40, 70 }, // level 4
			{ 140, 15, 40, 70 }, // level 5
			{ 144, 15, 45, 70 }, // level 6
			{ 148, 15, 45, 75 }, // level 7
			{ 152, 15, 45, 75 }, // level 8
			{ 156, 15, 45, 80 }, // level 9
			{ 160, 15, 50, 80 }  // level 10
		},
		// chapter 10
		{
			{ 132, 15, 40, 65 }, // level 1
			{ 136, 15, 40, 70 }, // level 2
			{ 140, 15, 40, 70 }, // level 3
			{ 144, 15, 45, 70 }, // level 4
			{ 148, 15, 45, 75 }, // level 5
			{ 152, 15, 45, 75 }, // level 6
			{ 156, 15, 45, 80 }, // level 7
			{ 160, 15, 50, 80 }, // level 8
			{ 164, 15, 50, 80 }, // level 9
			{ 168, 15, 50, 85 }  // level 10
		}
	};

	public static int GetHighestCHAPTER()
	{
		return HIGHEST_CHAPTER;
	}

	public static int GetHighestLEVEL()
	{
		return HIGHEST_LEVEL;
	}

	public static int GetMaxPlayTime(int chapter, int level)
	{
		return levelTimes[chapter - 1, level - 1, MAX_PLAY_TIME];
	}

	public static int GetCup1Time(int chapter, int level)
	{
		return levelTimes[chapter - 1, level - 1, CUP1_TIME];
	}

	public static int GetCup2Time(int chapter, int level)
	{
		return levelTimes[chapter - 1, level - 1, CUP2_TIME];
	}

	public static int GetCup3Time(int chapter, int level)
	{
		return levelTimes[chapter - 1, level - 1, CUP3_TIME];
	}

	public static CupTimes GetAllLevelTimes(int chapter, int level)
	{
		CupTimes cupTimes = new CupTimes();
		cupTimes.cup1time = GetCup1Time(chapter, level);
		cupTimes.cup2time = GetCup2Time(chapter, level);
		cupTimes.cup3time = GetCup3Time(chapter, level);
		return cupTimes;
	}
}
