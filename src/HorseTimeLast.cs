using System;
using System.Collections;
using UnityEngine;

namespace HeroClient
{
	/// <summary>
	/// Counts down the time left on a time-limited horse look, showing it in the row's TimeValue
	/// label once a second until it runs out or this component is removed.
	/// </summary>
	public class HorseTimeLast : MonoBehaviour
	{
		public TimeSpan ts;

		public IEnumerator SetHorseTimeLast()
		{
			UILabel label = transform.FindChild("TimeValue").GetComponent<UILabel>();
			// The coroutine runs on the mount handle, so it checks that this component still exists.
			while (this != null && label != null)
			{
				label.text = string.Format("{0}小时{1}分{2}秒", (int)ts.TotalHours, ts.Minutes, ts.Seconds);
				if (ts.TotalSeconds <= 0)
				{
					yield break;
				}
				yield return new WaitForSeconds(1f);
				ts = ts.Subtract(TimeSpan.FromSeconds(1));
			}
		}
	}
}
