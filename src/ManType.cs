using System;
using UnityEngine;

public class ManType
{
	public const int COMMON = 0;

	public const int BIG = 1;

	public const int QUN = 2;

	public const int DOG = 3;

	public const int BUSS = 4;

	public int type;

	/// <summary>
	/// Level men always get COMMON. Otherwise a roll from 0 to 4 decides the kind: under 5 opened,
	/// a 1 gives BIG; from 5 to 8 opened, 0 gives BIG and 1 gives QUN; above 8 opened, 0 gives BIG,
	/// 1 gives QUN and 2 gives DOG. Every other roll gives COMMON, and BUSS is never rolled.
	/// </summary>
	public static ManType New(int openCount, bool isLevel)
	{
		ManType manType = new ManType();
		bool flag = isLevel;
		ManType result;
		if (flag)
		{
			result = manType;
		}
		else
		{
			int random = UnityEngine.Random.Range(0, 5);
			bool flag2 = openCount < 5;
			if (flag2)
			{
				bool flag3 = random == 1;
				if (flag3)
				{
					manType.type = 1;
				}
				result = manType;
			}
			else
			{
				bool flag4 = openCount <= 8;
				if (flag4)
				{
					bool flag5 = random == 0;
					if (flag5)
					{
						manType.type = 1;
					}
					else
					{
						bool flag6 = random == 1;
						if (flag6)
						{
							manType.type = 2;
						}
					}
					result = manType;
				}
				else
				{
					bool flag7 = random == 0;
					if (flag7)
					{
						manType.type = 1;
					}
					else
					{
						bool flag8 = random == 1;
						if (flag8)
						{
							manType.type = 2;
						}
						else
						{
							bool flag9 = random == 2;
							if (flag9)
							{
								manType.type = 3;
							}
						}
					}
					result = manType;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// An unknown type gets an empty sprite name here, and MoveSprites returns null for it, which
	/// would break the foreach in Man.Move.
	/// </summary>
	public string IdleSprite()
	{
		int num = this.type;
		string result;
		if (num != 0)
		{
			if (num != 1)
			{
				if (num != 2)
				{
					if (num != 3)
					{
						if (num != 4)
						{
							result = string.Empty;
						}
						else
						{
							result = "30300_1";
						}
					}
					else
					{
						result = "30200_1";
					}
				}
				else
				{
					result = "30100_1";
				}
			}
			else
			{
				result = "30003_1";
			}
		}
		else
		{
			result = "30000_1";
		}
		return result;
	}

	public string[] MoveSprites()
	{
		int num = this.type;
		string[] result;
		if (num != 0)
		{
			if (num != 1)
			{
				if (num != 2)
				{
					if (num != 3)
					{
						if (num != 4)
						{
							result = null;
						}
						else
						{
							result = new string[]
							{
								"30300_2",
								"30300_1"
							};
						}
					}
					else
					{
						result = new string[]
						{
							"30200_2",
							"30200_1"
						};
					}
				}
				else
				{
					result = new string[]
					{
						"30100_2",
						"30100_1"
					};
				}
			}
			else
			{
				result = new string[]
				{
					"30003_2",
					"30003_1"
				};
			}
		}
		else
		{
			result = new string[]
			{
				"30002_1",
				"30002_2",
				"30002_3",
				"30002_4"
			};
		}
		return result;
	}

	public string DieSprite()
	{
		int num = this.type;
		string result;
		if (num != 0)
		{
			if (num != 1)
			{
				if (num != 2)
				{
					if (num != 3)
					{
						if (num != 4)
						{
							result = string.Empty;
						}
						else
						{
							result = "30300_3";
						}
					}
					else
					{
						result = "30200_3";
					}
				}
				else
				{
					result = "30100_3";
				}
			}
			else
			{
				result = "30004_1";
			}
		}
		else
		{
			result = "30001_1";
		}
		return result;
	}

	/// <summary>
	/// IdleTime returns the number of seconds to rest between walks. For an unknown type it returns
	/// 0, so there is no rest.
	/// </summary>
	public float IdleTime()
	{
		int num = this.type;
		float result;
		if (num != 0)
		{
			if (num != 1)
			{
				if (num != 2)
				{
					if (num != 3)
					{
						if (num != 4)
						{
							result = 0f;
						}
						else
						{
							result = UnityEngine.Random.Range(8f, 16f);
						}
					}
					else
					{
						result = UnityEngine.Random.Range(2f, 4f);
					}
				}
				else
				{
					result = UnityEngine.Random.Range(4f, 8f);
				}
			}
			else
			{
				result = UnityEngine.Random.Range(1f, 2f);
			}
		}
		else
		{
			result = UnityEngine.Random.Range(0.3f, 2f);
		}
		return result;
	}
}
