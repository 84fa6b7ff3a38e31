/*
 * Shared data types: a file-load result holding an error code and a path, a key list whose MAX
 * entry gives the count, and a window bundle of object, message and toggles. Further enums hold
 * bit-shift values.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace ElteLin {
    public struct WebLoadingResult {
		public int ErrorCode;
		public string FilePath;

	}
	public enum KEYCODE{
		A,
		B,
		X,
		Y,
		MENU,
		MAX,
	}

	[Serializable]
	public struct ZALDENIX_GeneralWindow{
		public GameObject obj;
		public Text message;
		public Toggle[] Button;

	}
}

namespace Common {
	internal enum Score{
		MAX = 1,
		QUARTER = 1<<5,
		HARF = 1<<3,

	}
	internal enum PlusTimeNum{
		MAX = 0,
		QUARTER = 1 << 1,
		HARF = 1,

	}
}

internal enum POS_INFO{
	MAX = 1 << 0,
	QUARTER = 1 << 3,
	HALF_HEIGHT = 1 << 1,
	HALF_WIDTH = 1 << 2,
	POS_1 = 1 << 4,
	POS_2 = 1 << 5,
	POS_3 = 1 << 6,
	POS_4 = 1 << 7,
	DOWN = POS_1,
	Left = POS_2,
	Up = POS_3,
	Up_Left = POS_4,
	FORMATION_1 = 1 << 8,
	FORMATION_2 = 1 << 9,
	FORMATION_3 = 1 << 10,
	FORMATION_4 = 1 << 12,
	FORMATION_5 = 1 << 13,
	FORMATION_6 = 1 << 14,
	FORMATION_7 = 1 << 15,
	FLG_REMOVE = 1 << 16,
}

internal enum CHECK_INFO{
	CHK_SEARCHED = POS_INFO.FLG_REMOVE,
}
