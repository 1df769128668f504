/*
 * Analyses archived logger readings for steady battery capacity loss and reports it.
 * ExportDailyConsumption keeps the rows stamped on a whole hour, groups adjacent ones into runs
 * one day apart (or one hour apart for hourly periodic archives) and writes per-day figures for
 * each run to a file; for diagnostic archives it then shows that file through ShowCsvReport.
 * ShowCapacityReport lists every change in the capacity column together with the consumption since
 * the previous change. FindCapacityColumn locates that column in the table, and CheckInvalidDates
 * lists rows with implausible timestamps. The public fields BaseRate, ModemMode and
 * ShowExtendedColumns are shared by every method, so set them before calling any of them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using Telves.Comms.Core;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;

/// <summary>
/// Holds no data between calls apart from its configuration fields; every method works on the rows
/// passed to it.
/// </summary>
internal sealed class BatteryDiagnostics
{
	/// <summary>
	/// Owner window, used for messages, error logging, time formatting, the archive folder and as
	/// the parent of report windows.
	/// </summary>
	private App.MainWindow mainWindow;

	/// <summary>
	/// Multiplier applied to a capacity drop in CalculateConsumption, CalculateAverageCurrent and
	/// the extended current column; it is also printed in titles and in the summary.
	/// </summary>
	public double BaseRate = 14.0;

	/// <summary>
	/// Chooses the modem column set, the modem capacity input, the average-current cell and the
	/// extra summary block.
	/// </summary>
	public bool ModemMode = false;

	/// <summary>
	/// Chooses the per-hour consumption formula in CalculateConsumption, the report titles and the
	/// fourth report line.
	/// </summary>
	public bool ShowExtendedColumns = false;

	/// <summary>
	/// Header labels written when ModemMode is set; BuildHeader wraps each label the same way a
	/// data cell is wrapped.
	/// </summary>
	public string[] ModemColumns = new string[12]
	{
		StringLookup.Get(-434670160),
		StringLookup.Get(-434668530),
		StringLookup.Get(-434668500),
		StringLookup.Get(-434668341),
		StringLookup.Get(-434668393),
		StringLookup.Get(-434668366),
		StringLookup.Get(-434668174),
		StringLookup.Get(-434668269),
		StringLookup.Get(-434668231),
		StringLookup.Get(-434744563),
		StringLookup.Get(-434744535),
		StringLookup.Get(-434744539)
	};

	/// <summary>
	/// Header labels written when ModemMode is not set.
	/// </summary>
	public string[] StandardColumns = new string[9]
	{
		StringLookup.Get(-434670160),
		StringLookup.Get(-434668530),
		StringLookup.Get(-434668059),
		StringLookup.Get(-434668140),
		StringLookup.Get(-434668393),
		StringLookup.Get(-434668111),
		StringLookup.Get(-434667944),
		StringLookup.Get(-434744535),
		StringLookup.Get(-434744539)
	};

	public BatteryDiagnostics(App.MainWindow owner)
	{
		mainWindow = owner;
	}

	/// <summary>
	/// Only diagnostic and periodic archives are handled, and only diagnostic ones produce a file.
	/// Example: diagnostic rows at 00:00 on days 1, 2, 3 and 5 give one segment from day 1 to day
	/// 3, because the gap from day 3 to day 5 is two days and closes it.
	/// </summary>
	internal void ExportDailyConsumption(ArchiveStructure archive, DataRowCollection rows, int valueColumn)
	{
		if (archive == null || (archive.typArchive != ARCHIVETYPE.DIAGNOSTIC && archive.typArchive != ARCHIVETYPE.PERIODIC))
		{
			return;
		}
		ushort periodaArchivuSekund = archive.treeStructure.SystemData.PeriodaArchivuSekund;
		// A periodic archive only warns here when its period is under an hour; unless the period
		// is exactly 3600 s, the loop below finds no segments.
		if (archive.typArchive == ARCHIVETYPE.PERIODIC && periodaArchivuSekund < 3600)
		{
			mainWindow.ShowMessage(StringLookup.Get(-434744367));
		}
		// The start lists and the end lists run in parallel: index i of each describes segment i.
		List<DateTime> startTimes = new List<DateTime>();
		List<DateTime> endTimes = new List<DateTime>();
		List<double> startValues = new List<double>();
		List<double> endValues = new List<double>();
		List<DataRow> startRows = new List<DataRow>();
		List<DataRow> endRows = new List<DataRow>();
		DateTime segmentStart = default(DateTime);
		DateTime segmentEnd = default(DateTime);
		bool inSegment = false;
		double currentValue = 0.0;
		double nextValue = 0.0;
		DataRow lastRow = null;
		double lastValue = 0.0;
		List<DataRow> hourlyRows = new List<DataRow>();
		// Column 1 holds the timestamp; rows not exactly on the hour are dropped before pairing.
		foreach (DataRow item in rows)
		{
			DateTime dateTime = Convert.ToDateTime(item.ItemArray[1]);
			if (dateTime.Minute == 0 && dateTime.Second == 0)
			{
				hourlyRows.Add(item);
			}
		}
		int index = 0;
		while (index < hourlyRows.Count - 1)
		{
			DateTime currentTime = Convert.ToDateTime(hourlyRows[index].ItemArray[1]);
			DateTime nextTime = Convert.ToDateTime(hourlyRows[index + 1].ItemArray[1]);
			if (archive.typArchive == ARCHIVETYPE.DIAGNOSTIC || (archive.typArchive == ARCHIVETYPE.PERIODIC && periodaArchivuSekund == 3600))
			{
				currentValue = Convert.ToDouble(hourlyRows[index].ItemArray[valueColumn]);
				nextValue = Convert.ToDouble(hourlyRows[index + 1].ItemArray[valueColumn]);
				// The step is 1 only when the whole gap is exactly one hour (hourly periodic) or
				// exactly one day (diagnostic), and 0 otherwise.
				TimeSpan timeSpan = nextTime - currentTime;
				int step = 0;
				if (archive.typArchive == ARCHIVETYPE.PERIODIC && periodaArchivuSekund == 3600)
				{
					step = (Math.Abs(timeSpan.TotalHours) == 1.0) ? 1 : 0;
				}
				if (archive.typArchive == ARCHIVETYPE.DIAGNOSTIC)
				{
					step = (Math.Abs(timeSpan.TotalDays) == 1.0) ? 1 : 0;
				}
				// A step of 1 opens a segment at the current row, or extends an open one to the
				// next row; any other step closes the open segment.
				if (step == 1)
				{
					if (!inSegment)
					{
						segmentStart = currentTime;
						inSegment = true;
						startTimes.Add(segmentStart);
						startValues.Add(currentValue);
						startRows.Add(hourlyRows[index]);
					}
					segmentEnd = nextTime;
					lastValue = nextValue;
					lastRow = hourlyRows[index + 1];
				}
				else if (inSegment)
				{
					endTimes.Add(segmentEnd);
					endValues.Add(lastValue);
					endRows.Add(lastRow);
					inSegment = false;
				}
			}
			index++;
		}
		// A segment still open after the last pair is closed here, so the start lists and the end
		// lists end up the same length.
		if (startTimes.Count > endTimes.Count)
		{
			endTimes.Add(segmentEnd);
			endValues.Add(lastValue);
			endRows.Add(lastRow);
		}
		string csv = string.Empty;
		int i = 0;
		while (i < startTimes.Count)
		{
			// Whole days between the segment's ends; this is the divisor for all per-day averages
			// below.
			int dayCount = Math.Abs((endTimes[i] - startTimes[i]).Days);
			string header = string.Empty;
			// The header goes out once, before the first segment, whether or not that segment is
			// written.
			if (i == 0)
			{
				if (ModemMode)
				{
					header += BuildHeader(ModemColumns);
				}
				else
				{
					header += BuildHeader(StandardColumns);
				}
				csv = csv + header + StringLookup.Get(-434670351);
			}
			// Only segments covering more than one whole day and crossing a date boundary produce
			// output lines.
			if (endTimes[i].Date != startTimes[i].Date && dayCount > 1)
			{
				// Stays 0 unless column 14 is in the column set and the archive is diagnostic; it
				// feeds the average-current cell.
				long counterDifference = 0L;
				double consumption = CalculateConsumption(endTimes[i], startTimes[i], startValues[i], endValues[i]);
				string startLine = string.Empty;
				string endLine = string.Empty;
				// The int values of the chosen AccessKind enum are the column indices that may be
				// written; a branch below runs only when its index is in this set.
				HashSet<int> columns = new HashSet<int>(ModemMode ? Enum.GetValues(typeof(AccessKind.SLOUPCE_DIAG_MODEM)).Cast<int>() : Enum.GetValues(typeof(AccessKind.SLOUPCE_DIAG)).Cast<int>());
				if (archive.typArchive == ARCHIVETYPE.DIAGNOSTIC)
				{
					for (int j = 0; j < startRows[i].ItemArray.Length; j++)
					{
						if (!columns.Contains(j))
						{
							continue;
						}
						dayCount = Math.Abs((startTimes[i] - endTimes[i]).Days);
						if (j == 0)
						{
							startLine = startLine + StringLookup.Get(-434670785) + startRows[i].ItemArray[j].ToString() + StringLookup.Get(-434666806);
							endLine = endLine + StringLookup.Get(-434670785) + endRows[i].ItemArray[j].ToString() + StringLookup.Get(-434666806);
						}
						if (j == 1)
						{
							DateTime date = Convert.ToDateTime(startRows[i].ItemArray[j]);
							startLine = startLine + StringLookup.Get(-434670785) + date.ToString(CommonCore.CultureHelper.FormatCasu) + StringLookup.Get(-434666806);
							date = Convert.ToDateTime(endRows[i].ItemArray[j]);
							endLine = endLine + StringLookup.Get(-434670785) + date.ToString(CommonCore.CultureHelper.FormatCasu) + StringLookup.Get(-434666806);
						}
						// The end line only receives columns 0, 1, 6 and 8; the per-day columns go
						// on the start line alone.
						if (j == 6 || j == 8)
						{
							startLine = startLine + StringLookup.Get(-434670785) + startRows[i].ItemArray[j].ToString() + StringLookup.Get(-434744310);
							endLine = endLine + StringLookup.Get(-434670785) + endRows[i].ItemArray[j].ToString() + StringLookup.Get(-434744310);
						}
						if (j == 14)
						{
							// Integer division of the counter growth by the day count drops the
							// remainder, e.g. 1000 over 3 days gives 333.
							counterDifference = Convert.ToInt64(endRows[i].ItemArray[j]) - Convert.ToInt64(startRows[i].ItemArray[j]);
							startLine = startLine + StringLookup.Get(-434670785) + (counterDifference / dayCount) + StringLookup.Get(-434744319);
						}
						if (j == 21)
						{
							startLine = startLine + StringLookup.Get(-434670785) + (Convert.ToInt64(endRows[i].ItemArray[j]) - Convert.ToInt64(startRows[i].ItemArray[j])) / dayCount + StringLookup.Get(-434744319);
						}
						if (j == 24 || j == 24)
						{
							startLine = startLine + StringLookup.Get(-434670785) + (Convert.ToInt64(endRows[i].ItemArray[j]) - Convert.ToInt64(startRows[i].ItemArray[j])) / dayCount + StringLookup.Get(-434744319);
						}
						if (j == 25)
						{
							long endCounter = Convert.ToInt64(endRows[i].ItemArray[j]);
							long startCounter = Convert.ToInt64(startRows[i].ItemArray[j]);
							// Columns 25 and 29 are rounded to one decimal and column 27 is
							// rounded up, so 10 over 3 days gives 3.3 and 4 respectively.
							double average = Math.Round((double)(endCounter - startCounter) / (double)dayCount, 1);
							startLine = startLine + StringLookup.Get(-434670785) + average + StringLookup.Get(-434744319);
						}
						if (j == 27)
						{
							long endCounter2 = Convert.ToInt64(endRows[i].ItemArray[j]);
							long startCounter2 = Convert.ToInt64(startRows[i].ItemArray[j]);
							double average2 = Math.Ceiling((double)(endCounter2 - startCounter2) / (double)dayCount);
							startLine = startLine + StringLookup.Get(-434670785) + average2 + StringLookup.Get(-434744319);
						}
						if (j == 29 || j == 29)
						{
							long endCounter3 = Convert.ToInt64(endRows[i].ItemArray[j]);
							long startCounter3 = Convert.ToInt64(startRows[i].ItemArray[j]);
							double average3 = Math.Round((double)(endCounter3 - startCounter3) / (double)dayCount, 1);
							startLine = startLine + StringLookup.Get(-434670785) + average3 + StringLookup.Get(-434744268);
						}
						if (j == 28 || j == 28)
						{
							startLine = startLine + StringLookup.Get(-434670785) + (Convert.ToInt64(endRows[i].ItemArray[j]) - Convert.ToInt64(startRows[i].ItemArray[j])) / dayCount + StringLookup.Get(-434744319);
						}
					}
				}
				if (ModemMode)
				{
					double averageCurrent = CalculateAverageCurrent(counterDifference, startValues[i], endValues[i]);
					startLine = startLine + StringLookup.Get(-434670785) + averageCurrent + StringLookup.Get(-434744104);
				}
				// Example: drop from 80 to 78 with BaseRate 14 gives 0.28, written as 280 when
				// ShowExtendedColumns is off.
				startLine = startLine + StringLookup.Get(-434670785) + consumption + StringLookup.Get(-434744104);
				startLine = startLine + StringLookup.Get(-434670785) + dayCount + StringLookup.Get(-434744108);
				csv = csv + startLine + StringLookup.Get(-434670351);
				csv = csv + endLine + StringLookup.Get(-434670351);
				csv += StringLookup.Get(-434670351);
				// The summary is appended after every qualifying segment and uses all rows, not
				// just those of the segment.
				if (ModemMode && archive.typArchive == ARCHIVETYPE.DIAGNOSTIC)
				{
					string summary = string.Empty;
					summary += StringLookup.Get(-434744128);
					summary += StringLookup.Get(-434744171);
					foreach (string item in GetDistinctValues(rows, 30))
					{
						// Each distinct cell in columns 30 and 31 is read as two hex bytes and
						// labelled with its state text.
						summary = summary + item + StringLookup.Get(-434671608) + GetStateText(ParseHexWord(item)) + StringLookup.Get(-434670351);
					}
					summary += StringLookup.Get(-434744150);
					foreach (string item2 in GetDistinctValues(rows, 31))
					{
						summary = summary + item2 + StringLookup.Get(-434671608) + GetStateText(ParseHexWord(item2)) + StringLookup.Get(-434670351);
					}
					summary += StringLookup.Get(-434743992);
					summary = summary + GetLastValue(rows, 26) + StringLookup.Get(-434670351);
					summary += StringLookup.Get(-434743956);
					summary = summary + GetLastValue(rows, 16) + StringLookup.Get(-434670351);
					summary += StringLookup.Get(-434744051);
					// Takes the two smallest and then the two largest distinct values of column 7
					// in ordinal text order, so "10" sorts before "9".
					foreach (string item3 in GetSortedDistinctValues(rows, 7, descending: false))
					{
						summary = summary + item3 + StringLookup.Get(-434670351);
					}
					summary += StringLookup.Get(-434744030);
					foreach (string item4 in GetSortedDistinctValues(rows, 7, descending: true))
					{
						summary = summary + item4 + StringLookup.Get(-434670351);
					}
					summary += StringLookup.Get(-434743869);
					summary = summary + BaseRate + StringLookup.Get(-434670637);
					summary += StringLookup.Get(-434743840);
					summary += StringLookup.Get(-434743915);
					string onTimeText = GetLastValue(rows, 11);
					// The last value of column 11 is averaged over all rows and expressed as a
					// share of 86400 s, e.g. 43200 s per row gives 50.
					double averageOnTime = Convert.ToDouble(onTimeText) / (double)rows.Count;
					double onTimePercent = Math.Round(averageOnTime / 86400.0 * 100.0, 1);
					summary = summary + onTimePercent + StringLookup.Get(-434698833);
					summary += StringLookup.Get(-434743726);
					string column12Text = GetLastValue(rows, 12);
					summary = summary + column12Text + StringLookup.Get(-434670351);
					summary += StringLookup.Get(-434743793);
					string column14Text = GetLastValue(rows, 14);
					double averageColumn14 = Convert.ToDouble(column14Text) / (double)rows.Count;
					string column28Text = GetLastValue(rows, 28);
					double averageColumn28 = Convert.ToDouble(column28Text) / (double)rows.Count;
					// Both averages divide by the same row count, so this is the ratio of the two
					// last values, e.g. 4320 against 86400 gives 5.
					double ratioPercent = Math.Round(averageColumn14 / averageColumn28 * 100.0, 1);
					summary = summary + ratioPercent + StringLookup.Get(-434698833);
					summary += StringLookup.Get(-434743602);
					string column15Text = GetLastValue(rows, 15);
					summary = summary + column15Text + StringLookup.Get(-434670351);
					string[] labels = new string[9]
					{
						StringLookup.Get(-434743619),
						StringLookup.Get(-434743637),
						StringLookup.Get(-434743642),
						StringLookup.Get(-434743470),
						StringLookup.Get(-434743479),
						StringLookup.Get(-434743430),
						StringLookup.Get(-434743442),
						StringLookup.Get(-434743528),
						StringLookup.Get(-434743543)
					};
					// Labels 1 to 9 pair with columns 40 to 48, each followed by that column's
					// average from FormatAverageSeconds.
					for (int k = 0; k < labels.Length; k++)
					{
						int column = 40 + k;
						summary += string.Format(StringLookup.Get(-434743490), k + 1, labels[k]);
						summary += FormatAverageSeconds(rows, column);
						summary += StringLookup.Get(-434670351);
					}
					csv += summary;
				}
			}
			i++;
		}
		if (archive.typArchive == ARCHIVETYPE.DIAGNOSTIC)
		{
			string baseName = (ModemMode ? StringLookup.Get(-434743301) : StringLookup.Get(-434743339));
			string fileName = baseName + StringLookup.Get(-434667992);
			// The text is split on ';' and joined with the looked-up separator before it is
			// written.
			string[] fields = csv.Split(new char[1] { ';' });
			try
			{
				// The archive folder and file name are joined as plain text; no path separator is
				// added.
				string path = mainWindow.ArchiveFolder + fileName;
				using (StreamWriter streamWriter = new StreamWriter(path))
				{
					streamWriter.WriteLine(string.Join(StringLookup.Get(-434667984), fields));
				}
				ShowCsvReport(path);
			}
			catch (Exception ex)
			{
				mainWindow.ShowError(StringLookup.Get(-434743313) + ex.Message);
			}
		}
	}

	/// <summary>
	/// Sums the non-null cells but divides by the count of all rows, nulls included; minutes are
	/// whole minutes truncated. Example: sum 7200 over 4 rows gives 1800 s and 30 min. An empty or
	/// null collection gives fixed text.
	/// </summary>
	public string FormatAverageSeconds(DataRowCollection rows, int column)
	{
		string result;
		if (rows == null || rows.Count == 0)
		{
			result = StringLookup.Get(-434743184);
		}
		else
		{
			long sum = 0L;
			foreach (DataRow item in rows)
			{
				if (item[column] != DBNull.Value)
				{
					sum += Convert.ToInt64(item[column]);
				}
			}
			int seconds = (int)(sum / rows.Count);
			int minutes = seconds / 60;
			result = string.Format(StringLookup.Get(-434743200), seconds, minutes);
		}
		return result;
	}

	/// <summary>
	/// Codes 0 to 20 have texts, with 2 and 3 sharing one; every other code gets the default text.
	/// </summary>
	public static string GetStateText(int code)
	{
		switch (code)
		{
		case 0:
			return StringLookup.Get(-434667394);
		case 1:
			return StringLookup.Get(-434743276);
		case 2:
			return StringLookup.Get(-434743233);
		case 3:
			return StringLookup.Get(-434743233);
		case 4:
			return StringLookup.Get(-434743084);
		case 5:
			return StringLookup.Get(-434743045);
		case 6:
			return StringLookup.Get(-434743154);
		case 7:
			return StringLookup.Get(-434742931);
		case 8:
			return StringLookup.Get(-434743028);
		case 9:
			return StringLookup.Get(-434743007);
		case 10:
			return StringLookup.Get(-434742810);
		case 11:
			return StringLookup.Get(-434742871);
		case 12:
			return StringLookup.Get(-434742686);
		case 13:
			return StringLookup.Get(-434742561);
		case 14:
			return StringLookup.Get(-434742587);
		case 15:
			return StringLookup.Get(-434742557);
		case 16:
			return StringLookup.Get(-434742642);
		case 17:
			return StringLookup.Get(-434742461);
		case 18:
			return StringLookup.Get(-434742422);
		case 19:
			return StringLookup.Get(-434742465);
		case 20:
			return StringLookup.Get(-434742282);
		default:
			return StringLookup.Get(-434742381);
		}
	}

	/// <summary>
	/// Expects exactly two space-separated hex bytes, the first the low byte. Example: "34 12"
	/// gives 0x1234, which is 4660. Convert.ToByte throws for text that is not hex or exceeds a
	/// byte.
	/// </summary>
	public static int ParseHexWord(string text)
	{
		string[] array = text.Split(new char[1] { ' ' });
		if (array.Length != 2)
		{
			throw new ArgumentException(StringLookup.Get(-434742341));
		}
		byte low = Convert.ToByte(array[0], 16);
		byte high = Convert.ToByte(array[1], 16);
		ushort num = (ushort)((uint)(high << 8) | (uint)low);
		return num;
	}

	/// <summary>
	/// A null cell becomes an empty string; the order of the returned list is that of the HashSet
	/// and is not sorted.
	/// </summary>
	public List<string> GetDistinctValues(DataRowCollection rows, int column)
	{
		HashSet<string> hashSet = new HashSet<string>();
		foreach (DataRow item in rows)
		{
			string value = item[column].ToString();
			hashSet.Add(value);
		}
		List<string> result = hashSet.ToList();
		return result;
	}

	/// <summary>
	/// Returns an empty string for a null or empty collection, and the text of the column in the
	/// last row otherwise.
	/// </summary>
	public string GetLastValue(DataRowCollection rows, int column)
	{
		string result;
		if (rows == null || rows.Count == 0)
		{
			result = string.Empty;
		}
		else
		{
			DataRow dataRow = rows[rows.Count - 1];
			result = dataRow[column].ToString();
		}
		return result;
	}

	public List<string> GetSortedDistinctValues(DataRowCollection rows, int column, bool descending)
	{
		List<string> result;
		if (rows == null || rows.Count == 0)
		{
			result = new List<string>();
		}
		else
		{
			HashSet<string> hashSet = new HashSet<string>();
			foreach (DataRow item in rows)
			{
				string value = item[column].ToString();
				hashSet.Add(value);
			}
			// At most two values are returned, sorted by ordinal string order.
			result = (descending ? hashSet.OrderByDescending((string d) => d, StringComparer.Ordinal).ToList() : hashSet.OrderBy((string d) => d, StringComparer.Ordinal).ToList()).Take(2).ToList();
		}
		return result;
	}

	/// <summary>
	/// Unlike FormatAverageSeconds, divides only by the number of non-null cells, truncating;
	/// returns 0 when there are none.
	/// </summary>
	public int GetAverage(DataRowCollection rows, int column)
	{
		int result;
		if (rows == null || rows.Count == 0)
		{
			result = 0;
		}
		else
		{
			long sum = 0L;
			int count = 0;
			foreach (DataRow item in rows)
			{
				if (item[column] != DBNull.Value)
				{
					sum += Convert.ToInt64(item[column]);
					count++;
				}
			}
			result = ((count != 0) ? ((int)(sum / count)) : 0);
		}
		return result;
	}

	public static string BuildHeader(string[] columns)
	{
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		foreach (string value in columns)
		{
			stringBuilder.Append(StringLookup.Get(-434670785) + value + StringLookup.Get(-434666806));
		}
		string result = stringBuilder.ToString();
		return result;
	}

	/// <summary>
	/// Returns at once unless jeKosnt_E3 accepts the archive's ConstParam.
	/// </summary>
	internal void ShowCapacityReport(ArchiveStructure archive, DataRowCollection rows, int valueColumn)
	{
		if (!CommonCore.CommonParam.jeKosnt_E3(archive.treeStructure.ConstParam))
		{
			return;
		}
		App.ReportWindow report = new App.ReportWindow(mainWindow);
		if (ShowExtendedColumns)
		{
			report.titleLabel.Content = StringLookup.Get(-434742189);
		}
		else
		{
			report.titleLabel.Content = StringLookup.Get(-434742148);
		}
		Label title = report.titleLabel;
		title.Content = title.Content?.ToString() + StringLookup.Get(-434742169);
		// With one row or fewer the message is shown, the loop does not run, and the window opens
		// with headers only.
		if (rows.Count <= 1)
		{
			mainWindow.ShowMessage(StringLookup.Get(-434742212));
		}
		int timeColumn = 1;
		bool first = true;
		DateTime previousTime = default(DateTime);
		if (ModemMode)
		{
			report.firstLineText.Text += StringLookup.Get(-434742139);
			report.secondLineText.Text += StringLookup.Get(-434742096);
			report.thirdLineText.Text += StringLookup.Get(-434741933);
			if (ShowExtendedColumns)
			{
				report.fourthLineText.Text += StringLookup.Get(-434741951);
			}
			title.Content = title.Content?.ToString() + StringLookup.Get(-434741958) + BaseRate + StringLookup.Get(-434741800);
		}
		else
		{
			report.firstLineText.Text += StringLookup.Get(-434742139);
			report.secondLineText.Text += StringLookup.Get(-434741804);
			report.thirdLineText.Text += StringLookup.Get(-434741933);
			title.Content = title.Content?.ToString() + StringLookup.Get(-434741776) + BaseRate + StringLookup.Get(-434741800);
		}
		// A row is listed only when its capacity differs from the previous row's.
		for (int i = 1; i < rows.Count; i++)
		{
			double previousValue = Convert.ToDouble(rows[i - 1][valueColumn]);
			double currentValue = Convert.ToDouble(rows[i][valueColumn]);
			DateTime currentTime = (DateTime)rows[i][timeColumn];
			if (!(Math.Abs(previousValue - currentValue) > double.Epsilon))
			{
				continue;
			}
			// The first change is measured from the first row, whose level held until then.
			if (first)
			{
				previousTime = (DateTime)rows[0][timeColumn];
			}
			double consumption = CalculateConsumption(currentTime, previousTime, previousValue, currentValue);
			// previousTime moves only on changed rows, so the next interval runs from this change
			// to the next one.
			previousTime = (DateTime)rows[i][timeColumn];
			TextBlock firstLine = report.firstLineText;
			firstLine.Text = firstLine.Text + mainWindow.FormatTime(previousTime) + StringLookup.Get(-434670351);
			TextBlock secondLine = report.secondLineText;
			secondLine.Text = secondLine.Text + currentValue + StringLookup.Get(-434670351);
			TextBlock thirdLine = report.thirdLineText;
			thirdLine.Text = thirdLine.Text + consumption + StringLookup.Get(-434670351);
			if (ModemMode && ShowExtendedColumns)
			{
				if (!first)
				{
					// Column 14 of the adjacent rows is taken as seconds. Example: 80 to 79 over
					// 3600 s with BaseRate 14 gives 0.14 / 1 h × 1000 = 140.
					int currentSeconds = Convert.ToInt32(rows[i].ItemArray[14]);
					int previousSeconds = Convert.ToInt32(rows[i - 1].ItemArray[14]);
					double current = Math.Round((previousValue - currentValue) / 100.0 * BaseRate / ((double)(currentSeconds - previousSeconds) / 3600.0) * 1000.0, 1);
					TextBlock fourthLine = report.fourthLineText;
					fourthLine.Text = fourthLine.Text + current + StringLookup.Get(-434670351);
				}
				else
				{
					// The first listed change gets an empty line so the fourth column stays
					// aligned with the others.
					report.fourthLineText.Text += StringLookup.Get(-434670351);
				}
			}
			first = false;
		}
		report.ShowDialog();
	}

	/// <summary>
	/// The drop is in hundredths of BaseRate. When ShowExtendedColumns is off the result is ×1000,
	/// rounded to 3 decimals; when it is on, it is divided by the elapsed hours and ×1e6, rounded
	/// to whole numbers, e.g. 0.28 over 48 h gives 5833.
	/// </summary>
	internal double CalculateConsumption(DateTime endTime, DateTime startTime, double startValue, double endValue)
	{
		double fraction = (startValue - endValue) / 100.0;
		double used = fraction * BaseRate;
		double result = 0.0;
		result = ((!ShowExtendedColumns) ? Math.Round(used * 1000.0, 3) : Math.Round(used / (endTime - startTime).TotalHours * 1000000.0, 0));
		return result;
	}

	/// <summary>
	/// Example: a drop from 80 to 78 with BaseRate 14 over 172800 s (48 h) gives 0.28 / 48 × 1000 =
	/// 5.8. With zero seconds the hours are zero.
	/// </summary>
	internal double CalculateAverageCurrent(long seconds, double startValue, double endValue)
	{
		double fraction = (startValue - endValue) / 100.0;
		double used = fraction * BaseRate;
		double hours = (double)seconds / 3600.0;
		double result = Math.Round(used / hours * 1000.0, 1);
		return result;
	}

	internal int FindCapacityColumn(ArchiveStructure archive, DataTable table)
	{
		string text = string.Empty;
		int input = 0;
		// ModemMode picks KapacitaBaterieModemu, otherwise KapacitaBaterie, as the input number to
		// look for.
		input = ((!ModemMode) ? ((OBJEKTDATA)archive.treeStructure.ZarizeniHW).AttribZarizeni.KapacitaBaterie : ((OBJEKTDATA)archive.treeStructure.ZarizeniHW).AttribZarizeni.KapacitaBaterieModemu);
		// Takes the Nazev of the first ANALOGDATA node whose Vstup equals that input.
		for (int i = 0; i < ((OBJEKTDATA)archive.treeStructure.ZarizeniHW).OwnerTreeNodeStructure.Nodes.Count; i++)
		{
			if (((OBJEKTDATA)archive.treeStructure.ZarizeniHW).OwnerTreeNodeStructure.Nodes[i].Tag is ANALOGDATA && ((VELICINADATA)((OBJEKTDATA)archive.treeStructure.ZarizeniHW).OwnerTreeNodeStructure.Nodes[i].Tag).Vstup == input)
			{
				text = ((OBJEKTCISLODATA)((OBJEKTDATA)archive.treeStructure.ZarizeniHW).OwnerTreeNodeStructure.Nodes[i].Tag).Nazev;
				break;
			}
		}
		int result = 0;
		string enumDisplayName = string.Empty;
		enumDisplayName = ((!ModemMode) ? Constants.TxtPoleDiagnosticsE3Pom[DIAGNOSTIC_MODE_E3.DIAGNOSTIC] : Constants.TxtPoleDiagnosticsE3Pom[DIAGNOSTIC_MODE_E3.DIAGNOSTIC_MODEM]);
		// If no node matched, text stays empty and only the display name is compared; 0 is
		// returned when nothing matches.
		for (int j = 0; j < table.Columns.Count; j++)
		{
			if ((text.Length > 0 && table.Columns[j].ColumnName.Contains(text)) || table.Columns[j].ColumnName == ResourceString.GetString(enumDisplayName))
			{
				result = j;
				break;
			}
		}
		return result;
	}

	internal void CheckInvalidDates(DataTable table)
	{
		App.ReportWindow report = new App.ReportWindow(mainWindow);
		int invalidCount = 0;
		string prefix = string.Empty;
		for (int i = 0; i < table.Rows.Count; i++)
		{
			// A row counts as invalid when the year in column 1 is below 2010; column 0 and the
			// timestamp are listed.
			if (((DateTime)table.Rows[i].ItemArray[1]).Year < 2010)
			{
				invalidCount++;
				TextBlock firstLine = report.firstLineText;
				firstLine.Text = firstLine.Text + StringLookup.Get(-434741872) + table.Rows[i].ItemArray[0].ToString() + StringLookup.Get(-434670351);
				TextBlock secondLine = report.secondLineText;
				secondLine.Text = secondLine.Text + table.Rows[i].ItemArray[1] + StringLookup.Get(-434670351);
			}
		}
		prefix = StringLookup.Get(-434741873);
		// The loading border stays visible when invalid rows were found and is collapsed only when
		// there are none.
		report.loadingBorder.Visibility = System.Windows.Visibility.Visible;
		if (invalidCount == 0)
		{
			report.loadingBorder.Visibility = System.Windows.Visibility.Collapsed;
			report.titleLabel.Content = prefix + CommonCore.Properties.Resources.sOK.ToUpper() + StringLookup.Get(-434669380);
		}
		else
		{
			report.titleLabel.Content = prefix + StringLookup.Get(-434741666) + invalidCount;
		}
		report.ShowDialog();
	}

	/// <summary>
	/// The file is read back and split on ';'; the number of cells in the first line sets how many
	/// column widths are tracked.
	/// </summary>
	internal void ShowCsvReport(string path)
	{
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		string[] lines = File.ReadAllLines(path);
		int[] widths = new int[lines[0].Split(new char[1] { ';' }).Length];
		foreach (string line in lines)
		{
			string[] cells = line.Split(new char[1] { ';' });
			for (int j = 0; j < cells.Length; j++)
			{
				// The looked-up wrapping text is removed before measuring, so widths count visible
				// characters only.
				string value = cells[j].Replace(StringLookup.Get(-434670785), string.Empty);
				widths[j] = Math.Max(widths[j], value.Length);
			}
		}
		foreach (string line2 in lines)
		{
			string[] cells2 = line2.Split(new char[1] { ';' });
			for (int k = 0; k < cells2.Length; k++)
			{
				string value2 = cells2[k].Replace(StringLookup.Get(-434670785), string.Empty);
				// Each cell is padded to its column's longest value plus 5 and cut to that width,
				// e.g. longest 8 gives 13 characters.
				int totalWidth = widths[k] + 5;
				string padded = value2.PadRight(totalWidth).Substring(0, totalWidth);
				stringBuilder.Append(padded);
			}
			stringBuilder.AppendLine();
		}
		App.ReportWindow report = new App.ReportWindow(mainWindow);
		if (ShowExtendedColumns)
		{
			report.titleLabel.Content = StringLookup.Get(-434742189);
		}
		else
		{
			report.titleLabel.Content = StringLookup.Get(-434742148);
		}
		Label title = report.titleLabel;
		title.Content = title.Content?.ToString() + StringLookup.Get(-434741663);
		if (ModemMode)
		{
			title.Content = title.Content?.ToString() + StringLookup.Get(-434741958) + BaseRate + StringLookup.Get(-434741800);
		}
		else
		{
			title.Content = title.Content?.ToString() + StringLookup.Get(-434741776) + BaseRate + StringLookup.Get(-434741800);
		}
		report.ShowMessage(stringBuilder.ToString());
		report.ShowDialog();
	}
}
