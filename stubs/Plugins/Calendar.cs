// Stand-in for the date-picker widget behind ScreenManage.CalendarObj (no file of it is here): it
// lists the month of SelectDate in a Text child, and PickDay picks a day of that month (the start's
// `press Calendar.PickDay 15`).
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class Calendar : MonoBehaviour
{
	public Text Month;

	private DateTime selectDate = DateTime.Today;
	private Action<DateTime> selectDateCallback;

	public DateTime SelectDate
	{
		set { selectDate = value; ShowMonth(); }
	}

	public Action<DateTime> SelectDateCallback
	{
		set { selectDateCallback = value; }
	}

	/// <summary>
	/// Picks that day of the shown month, hands it to SelectDateCallback and closes the calendar.
	/// </summary>
	public void PickDay(int day)
	{
		selectDate = new DateTime(selectDate.Year, selectDate.Month, day);
		ShowMonth();
		if (selectDateCallback != null) {
			selectDateCallback(selectDate);
		}
		gameObject.SetActive(false);
	}

	/// <summary>
	/// The month as lines of weeks from Sunday, the selected day in brackets.
	/// </summary>
	private void ShowMonth()
	{
		StringBuilder sb = new StringBuilder(selectDate.ToString("yyyy. MM"));
		sb.Append("\n일 월 화 수 목 금 토");
		int first = (int)new DateTime(selectDate.Year, selectDate.Month, 1).DayOfWeek;
		int days = DateTime.DaysInMonth(selectDate.Year, selectDate.Month);
		for (int i = 0; i < first + days; i++) {
			sb.Append(i % 7 == 0 ? "\n" : " ");
			int day = i - first + 1;
			if (day < 1) {
				sb.Append("  ");
			} else if (day == selectDate.Day) {
				sb.Append("[" + day + "]");
			} else {
				sb.Append(day.ToString().PadLeft(2));
			}
		}
		Month.text = sb.ToString();
	}
}
