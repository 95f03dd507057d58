/*
 * Internal prop manager contracts. A container loads its saved state, handles buying, counts and
 * ignites props, and keeps a random prop index. A functions object ignites a prop by index. An
 * indexed number store supports reading, writing, adding, parsing and enumeration.
 */
using System.Collections.Generic;

namespace NSPropManager
{
	internal interface IPropContainer
	{
		void LoadPlaerprefs();

		bool OnBuyProp(UseType type, int index, int count);

		int GetPropNum(UseType type, int index);

		List<int> IgniteStageStartProps();

		List<int> IgniteStageFailedProps();

		bool IgniteClickUseProp(int propIndex, int num);

		int randomPropIndex
		{
			get;
			set;
		}
	}

	internal interface IPropFunctions
	{
		void IgniteProp(int propIndex, int count);
	}

	internal interface IPropNumEncrypt
	{
		int this[int index]
		{
			get;
			set;
		}

		void AddValue(int index, int addValue);

		string ToString();

		void ReadAndParse();

		Enumerator GetEnumerator();
	}
}
