/*
 * Builds consumption reports from archive rows held in a DataRowCollection. ExportArchive groups
 * hourly or daily rows into runs of consecutive readings. For JAS archives it writes a per-run
 * summary to a file and then shows that file column-aligned through SaveFormattedReport.
 * ShowConsumptionDialog lists each change of the value column with the consumption since the
 * previous change, and ShowOldDataWarning lists rows dated before 2010. CalculateConsumption and
 * CalculatePowerRate turn a drop in the value column into figures scaled by TariffPercent, while
 * UseModem and ShowIntervals, set before any call, pick labels, columns and formulas.
 * ExportArchive, ShowConsumptionDialog and ShowOldDataWarning all read column 1 as the row
 * timestamp.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using App.Configuration;
using CommonCore;
using static Telves.Comms.Core.DataFabric.PARAM;
using static Telves.Comms.Core.Enums;

internal sealed class ArchiveReportBuilder {
  private MainWindow mainWindow;

  /// <summary>
  /// Multiplier applied to every level drop in CalculateConsumption, CalculatePowerRate and the
  /// dialog rate column; it is also printed in dialog titles and in the modem summary.
  /// </summary>
  public double TariffPercent = 14d;
  /// <summary>
  /// Switches between the modem and standard variants: header labels, diagnostic column set, device
  /// attribute in FindInputColumnIndex, dialog columns and the extra power-rate figure.
  /// </summary>
  public bool UseModem = false;
  /// <summary>
  /// When true, CalculateConsumption returns a per-hour rate instead of a total, and the dialogs
  /// use the interval title and the fourth column.
  /// </summary>
  public bool ShowIntervals = false;
  /// <summary>
  /// Header labels for the export when UseModem is set; JoinWithPrefix wraps each of the 12 entries
  /// the same way.
  /// </summary>
  public string[] ModemLabels = { TextLookup.jj(-103266588), TextLookup.jj(-103199581), TextLookup.jj(-103197764), TextLookup.jj(-103197799), TextLookup.jj(-103197722), TextLookup.jj(-103197757), TextLookup.jj(-103197917), TextLookup.jj(-103197950), TextLookup.jj(-103197844), TextLookup.jj(-103197876), TextLookup.jj(-103198552), TextLookup.jj(-103198556) };
  /// <summary>
  /// Header labels for the export in standard mode, 9 entries.
  /// </summary>
  public string[] StandardLabels = { TextLookup.jj(-103266588), TextLookup.jj(-103199581), TextLookup.jj(-103198544), TextLookup.jj(-103198591), TextLookup.jj(-103197722), TextLookup.jj(-103198484), TextLookup.jj(-103198475), TextLookup.jj(-103198552), TextLookup.jj(-103198556) };


  public ArchiveReportBuilder(MainWindow owner) {
    mainWindow = owner;
  }

  /// <summary>
  /// Only JAS and DATA1H archives are handled; any other type, or a null archive, returns without
  /// output. valueColumn is the column whose drop is turned into consumption, typically found by
  /// FindInputColumnIndex.
  /// </summary>
  internal void ExportArchive(ArchiveStructure archive, DataRowCollection rows, int valueColumn) {

    if (archive is object && (archive.typArchive == ARCHIVETYPE.JAS || archive.typArchive == ARCHIVETYPE.DATA1H)) {
      ushort archivePeriod = archive.treeStructure.SystemData.PeriodaArchivuSekund;
      // For DATA1H the period must be exactly 3600 seconds (see the check below). A shorter period
      // only logs a message here, and a longer one produces no intervals at all.
      if (archive.typArchive == ARCHIVETYPE.DATA1H && archivePeriod < 3600) mainWindow.ShowLogMessage(TextLookup.jj(-103198499));
      // The six parallel lists hold one entry per run. The start lists are appended when a run
      // opens and the end lists when it closes, so equal indices describe the same run.
      var startTimes = new List<DateTime>();
      var endTimes = new List<DateTime>();
      var startValues = new List<double>();
      var endValues = new List<double>();
      var startRows = new List<DataRow>();
      var endRows = new List<DataRow>();
      DateTime intervalStart = default, intervalEnd = default;
      bool inInterval = false;
      double currentValue = 0, nextValue = 0;
      DataRow lastRow = null;
      double lastValue = 0;
      var fullHourRows = new List<DataRow>();
      // Only rows stamped exactly on the hour take part, so sub-hourly readings are ignored before
      // consecutive pairs are compared.
      foreach (DataRow row in rows) {
        DateTime time = Convert.ToDateTime(row.ItemArray[1]);
        if (time.Minute == 0 && time.Second == 0) {
          fullHourRows.Add(row);
        }
      }
      for (int i = 0; i < fullHourRows.Count - 1; i++) {
        DateTime currentTime = Convert.ToDateTime(fullHourRows[i].ItemArray[1]);
        DateTime nextTime = Convert.ToDateTime(fullHourRows[i + 1].ItemArray[1]);
        // Pairs are evaluated only for JAS, or for DATA1H with a one-hour period. Otherwise no run
        // is ever opened and the report stays empty apart from nothing being written.
        if ((archive.typArchive == ARCHIVETYPE.JAS || archive.typArchive == ARCHIVETYPE.DATA1H && archivePeriod == 3600)) {
          currentValue = Convert.ToDouble(fullHourRows[i].ItemArray[valueColumn]);
          nextValue = Convert.ToDouble(fullHourRows[i + 1].ItemArray[valueColumn]);
          var span = nextTime - currentTime;
          int step = 0;
          if (archive.typArchive == ARCHIVETYPE.DATA1H && archivePeriod == 3600) {
            // TotalHours is the whole span, so only a gap of exactly one hour counts as a single
            // step, and gaps such as 25 h or 49 h end the current interval.
            step = (int)Math.Abs(span.TotalHours);
          }
          if (archive.typArchive == ARCHIVETYPE.JAS) {
            // Only a gap of exactly one day counts as a single step; any other gap ends the
            // current interval.
            step = (Math.Abs(span.TotalDays) == 1.0) ? 1 : 0;
          }
          // A step of 1 extends the current run, opening it at the earlier row if none is open.
          // Example with hourly rows 10:00, 11:00, 12:00, 15:00: a run opens at 10:00, extends to
          // 12:00, and closes when the 3 h gap is met.
          if (step == 1) {
            if (!inInterval) {
              intervalStart = currentTime;
              inInterval = true;
              startTimes.Add(intervalStart);
              startValues.Add(currentValue);
              startRows.Add(fullHourRows[i]);
            }
            intervalEnd = nextTime;
            lastValue = nextValue;
            lastRow = fullHourRows[i + 1];
          } else if (inInterval) {
            endTimes.Add(intervalEnd);
            endValues.Add(lastValue);
            endRows.Add(lastRow);
            inInterval = false;
          }
        }
      }
      // A run still open after the last pair has no closing gap, so it is closed here with the
      // final extended row.
      if (startTimes.Count > endTimes.Count) {
        endTimes.Add(intervalEnd);
        endValues.Add(lastValue);
        endRows.Add(lastRow);
      }
      string report = string.Empty;
      for (int index = 0; index < startTimes.Count; index++) {
        // TimeSpan.Days counts whole days only, so a run from 10:00 on one day to 09:00 two days
        // later gives 1.
        var days = Math.Abs((endTimes[index] - startTimes[index]).Days);
        string header = string.Empty;
        // The header line is added once, before the first run, whether or not that run passes the
        // length test below.
        if (index == 0) {
          if (UseModem) {
            header += JoinWithPrefix(ModemLabels);
          } else {
            header += JoinWithPrefix(StandardLabels);
          }
          report = report + header + TextLookup.jj(-103268015);
        }
        // Only runs spanning more than one whole day on different dates are reported. This also
        // keeps days at 2 or more, so the per-day divisions below never divide by zero.
        if (endTimes[index].Date != startTimes[index].Date && days > 1) {
          // Stays 0 unless column 14 is reached in the JAS loop; CalculatePowerRate then divides
          // by zero hours.
          long elapsedSeconds = 0;
          double consumption = CalculateConsumption(endTimes[index], startTimes[index], startValues[index], endValues[index]);
          string startLine = string.Empty;
          string endLine = string.Empty;
          // Only columns whose index is a value of the chosen diagnostic enum are emitted, and
          // only when one of the index checks below also matches.
          var diagnosticColumns = new HashSet<int>(UseModem ? Enum.GetValues(typeof(ViewModes.SLOUPCE_DIAG_MODEM)).Cast<int>() : Enum.GetValues(typeof(ViewModes.SLOUPCE_DIAG)).Cast<int>());
          if (archive.typArchive == ARCHIVETYPE.JAS) {
            // Per-column output exists only for JAS archives; for DATA1H the two lines carry just
            // the power rate, consumption and days.
            for (int column = 0; column < startRows[index].ItemArray.Length; column++) {
              if (diagnosticColumns.Contains(column)) {
                days = Math.Abs((startTimes[index] - endTimes[index]).Days);
                // The end line receives only the identifying columns 0, 1, 6 and 8, while the
                // start line also carries the per-day figures, so the pair reads as one summary
                // row plus its closing reading.
                if (column == 0) {
                  startLine = startLine + TextLookup.jj(-103263543) + startRows[index].ItemArray[column].ToString() + TextLookup.jj(-103243773);
                  endLine = endLine + TextLookup.jj(-103263543) + endRows[index].ItemArray[column].ToString() + TextLookup.jj(-103243773);
                }
                if (column == 1) {
                  startLine = startLine + TextLookup.jj(-103263543) + Convert.ToDateTime(startRows[index].ItemArray[column]).ToString(CalculatorApp.GetSettingOne()) + TextLookup.jj(-103243773);
                  endLine = endLine + TextLookup.jj(-103263543) + Convert.ToDateTime(endRows[index].ItemArray[column]).ToString(CalculatorApp.GetSettingOne()) + TextLookup.jj(-103243773);
                }
                if (column == 6 || column == 8) {
                  startLine = startLine + TextLookup.jj(-103263543) + startRows[index].ItemArray[column].ToString() + TextLookup.jj(-103198320);
                  endLine = endLine + TextLookup.jj(-103263543) + endRows[index].ItemArray[column].ToString() + TextLookup.jj(-103198320);
                }
                if (column == 14) {
                  // Column 14 is read as a running count of seconds. Its difference feeds
                  // CalculatePowerRate later and is shown per day with integer division, for
                  // example 172800 over 2 days gives 86400.
                  elapsedSeconds = Convert.ToInt64(endRows[index].ItemArray[column]) - Convert.ToInt64(startRows[index].ItemArray[column]);
                  startLine = startLine + TextLookup.jj(-103263543) + (elapsedSeconds / days).ToString() + TextLookup.jj(-103198227);
                }
                if (column == 21) {
                  startLine = startLine + TextLookup.jj(-103263543) + ((Convert.ToInt64(endRows[index].ItemArray[column]) - Convert.ToInt64(startRows[index].ItemArray[column])) / days).ToString() + TextLookup.jj(-103198227);
                }
                if (column == 24 || column == 24) {
                  startLine = startLine + TextLookup.jj(-103263543) + ((Convert.ToInt64(endRows[index].ItemArray[column]) - Convert.ToInt64(startRows[index].ItemArray[column])) / days).ToString() + TextLookup.jj(-103198227);
                }
                if (column == 25) {
                  long endTotal = Convert.ToInt64(endRows[index].ItemArray[column]), startTotal = Convert.ToInt64(startRows[index].ItemArray[column]);
                  // Unlike columns 14, 21 and 28, this column is divided as a double and rounded
                  // to one decimal, for example a rise of 5 over 2 days gives 2.5.
                  var perDay = Math.Round((endTotal - startTotal) / (double)days, 1);
                  startLine = startLine + TextLookup.jj(-103263543) + perDay.ToString() + TextLookup.jj(-103198227);
                }
                if (column == 27) {
                  long endCount = Convert.ToInt64(endRows[index].ItemArray[column]), startCount = Convert.ToInt64(startRows[index].ItemArray[column]);
                  // Rounded up instead, so a rise of 5 over 2 days gives 3.
                  var perDayCeiling = Math.Ceiling((endCount - startCount) / (double)days);
                  startLine = startLine + TextLookup.jj(-103263543) + perDayCeiling.ToString() + TextLookup.jj(-103198227);
                }
                if (column == 29 || column == 29) {
                  long endAmount = Convert.ToInt64(endRows[index].ItemArray[column]), startAmount = Convert.ToInt64(startRows[index].ItemArray[column]);
                  var perDayAmount = Math.Round((endAmount - startAmount) / (double)days, 1);
                  startLine = startLine + TextLookup.jj(-103263543) + perDayAmount.ToString() + TextLookup.jj(-103198210);
                }
                if (column == 28 || column == 28) {
                  startLine = startLine + TextLookup.jj(-103263543) + ((Convert.ToInt64(endRows[index].ItemArray[column]) - Convert.ToInt64(startRows[index].ItemArray[column])) / days).ToString() + TextLookup.jj(-103198227);
                }
              }
            }
          }
          if (UseModem) {
            double powerRate = CalculatePowerRate(elapsedSeconds, startValues[index], endValues[index]);
            startLine = startLine + TextLookup.jj(-103263543) + powerRate.ToString() + TextLookup.jj(-103198270);
          }
          // The consumption uses the run's first and last readings of valueColumn. In
          // ShowIntervals mode it is a per-hour rate over the whole run.
          startLine = startLine + TextLookup.jj(-103263543) + consumption.ToString() + TextLookup.jj(-103198270);
          startLine = startLine + TextLookup.jj(-103263543) + days.ToString() + TextLookup.jj(-103198242);
          report = report + startLine + TextLookup.jj(-103268015);
          report = report + endLine + TextLookup.jj(-103268015);
          // An empty line separates each reported run from the next.
          report = report + TextLookup.jj(-103268015);
          // The modem summary is built from all rows, not just this run, and is appended after
          // every reported run. ParseHexAddress throws on values that are not two space-separated
          // hex bytes, and the exception leaves this method because only the file write is
          // guarded.
          if (UseModem && archive.typArchive == ARCHIVETYPE.JAS) {
            string summary = string.Empty;
            summary += TextLookup.jj(-103198422);
            summary += TextLookup.jj(-103198447);
            var firstAddresses = GetDistinctColumnValues(rows, 30);
            foreach (string address in firstAddresses) {
              summary = summary + address + TextLookup.jj(-103267702) + GetColumnUnit(ParseHexAddress(address)) + TextLookup.jj(-103268015);
            }
            summary += TextLookup.jj(-103198352);
            var secondAddresses = GetDistinctColumnValues(rows, 31);
            foreach (string address in secondAddresses) {
              summary = summary + address + TextLookup.jj(-103267702) + GetColumnUnit(ParseHexAddress(address)) + TextLookup.jj(-103268015);
            }
            summary += TextLookup.jj(-103198382);
            summary = summary + GetLastColumnValue(rows, 26) + TextLookup.jj(-103268015);
            summary += TextLookup.jj(-103197002);
            summary = summary + GetLastColumnValue(rows, 16) + TextLookup.jj(-103268015);
            summary += TextLookup.jj(-103196951);
            // Two lowest and two highest distinct values of column 7, compared as strings.
            var lowestValues = GetTopDistinctValues(rows, 7, false);
            foreach (string value in lowestValues) {
              summary = summary + value + TextLookup.jj(-103268015);
            }
            summary += TextLookup.jj(-103196984);
            var highestValues = GetTopDistinctValues(rows, 7, true);
            foreach (string value in highestValues) {
              summary = summary + value + TextLookup.jj(-103268015);
            }
            summary += TextLookup.jj(-103197141);
            summary = summary + TariffPercent.ToString() + TextLookup.jj(-103268337);
            report = report + summary;
          }
        }
      }
      // The file is written only for JAS archives; for DATA1H the built report is not saved or
      // shown.
      if (archive.typArchive == ARCHIVETYPE.JAS) {
        string fileName = TextLookup.jj(-103197174);
        // Pieces are split on ';' and rejoined with a fixed separator before writing;
        // SaveFormattedReport then reads the file back and splits each line on ';' again.
        string[] lines = report.Split(';');
        try {
          string path = mainWindow.DataFolder + fileName;
          using (var writer = new StreamWriter(path)) {
            writer.WriteLine(string.Join(TextLookup.jj(-103254402), lines));
          }
          // Runs after the writer is disposed, so the file is complete when read back.
          SaveFormattedReport(path);
        } catch (Exception ex) {
          mainWindow.ShowErrorMessage(TextLookup.jj(-103197079) + ex.Message.ToString());
        }
      }
    }
  }

  /// <summary>
  /// Maps a code to a fixed text: codes 0 to 20 each have their own entry (2 and 3 share one), and
  /// every other value, negatives included, gets the default.
  /// </summary>
  public static string GetColumnUnit(int code) {
    {
      var value = code;
      switch (value) {
        case 0: {
            return TextLookup.jj(-103196796);
          }

        case 1: {
            return TextLookup.jj(-103196769);

          }

        case 2: {
            return TextLookup.jj(-103196700);
          }

        case 3: {
            return TextLookup.jj(-103196700);
          }

        case 4: {
            return TextLookup.jj(-103196705);
          }

        case 5: {
            return TextLookup.jj(-103196896);
          }

        case 6: {
            return TextLookup.jj(-103196907);
          }

        case 7: {
            return TextLookup.jj(-103197514);
          }

        case 8: {
            return TextLookup.jj(-103197545);
          }

        case 9: {
            return TextLookup.jj(-103197494);
          }

        case 10: {
            return TextLookup.jj(-103197683);
          }

        case 11: {
            return TextLookup.jj(-103197582);
          }

        case 12: {
            return TextLookup.jj(-103197303);
          }

        case 13: {
            return TextLookup.jj(-103197244);
          }

        case 14: {
            return TextLookup.jj(-103197394);
          }

        case 15: {
            return TextLookup.jj(-103197432);
          }

        case 16: {
            return TextLookup.jj(-103197419);
          }

        case 17: {
            return TextLookup.jj(-103195992);
          }

        case 18: {
            return TextLookup.jj(-103195983);
          }

        case 19: {
            return TextLookup.jj(-103195932);
          }

        case 20: {
            return TextLookup.jj(-103196099);
          }

        default: {
            return TextLookup.jj(-103196136);
          }
      }
    }
  }

  /// <summary>
  /// Reads two space-separated hex bytes, low byte first. For example "3A 01" gives 0x013A, which
  /// is 314. Any other part count throws ArgumentException, and a part that is not a hex byte makes
  /// Convert.ToByte throw.
  /// </summary>
  public static int ParseHexAddress(string text) {
    var parts = text.Split(' ');
    if (parts.Length != 2) throw new ArgumentException(TextLookup.jj(-103196064));
    byte low = Convert.ToByte(parts[0], 16), high = Convert.ToByte(parts[1], 16);
    ushort word = (ushort)((high << 8) | low);
    return word;
  }

  /// <summary>
  /// Collects each distinct string form of the column; HashSet enumeration gives no guaranteed
  /// order, so the list order is unspecified.
  /// </summary>
  public List<string> GetDistinctColumnValues(DataRowCollection rows, int column) {
    DataRow current = default;
    var values = new HashSet<string>();
    foreach (DataRow row in rows) {
      current = row;
      string value = current[column].ToString();
      values.Add(value);
    }
    return values.ToList();
  }

  /// <summary>
  /// Returns an empty string for null or empty rows; otherwise it returns the column text of the
  /// last row in collection order.
  /// </summary>
  public string GetLastColumnValue(DataRowCollection rows, int column) {
    string result;
    if (rows == null || rows.Count == 0) {
      result = string.Empty;
    } else {
      DataRow lastRow = rows[rows.Count - 1];
      result = lastRow[column].ToString();
    }
    return result;
  }

  /// <summary>
  /// Sorts distinct string values ordinally, so "10" comes before "9", and returns at most two of
  /// them. A null or empty collection gives an empty list.
  /// </summary>
  public List<string> GetTopDistinctValues(DataRowCollection rows, int column, bool descending) {
    List<string> result;
    if (rows == null || rows.Count == 0) {
      result = new List<string>();
    } else {
      var values = new HashSet<string>();
      foreach (DataRow row in rows) {
        string value = row[column].ToString();
        values.Add(value);
      }
      var sorted = descending ? values.OrderByDescending(v => v, StringComparer.Ordinal).ToList() : values.OrderBy(v => v, StringComparer.Ordinal).ToList();
      result = sorted.Take(2).ToList();
    }
    return result;
  }

  /// <summary>
  /// Wraps each label in the same pair of fixed strings. SaveFormattedReport strips the leading one
  /// again when it measures and pads cells.
  /// </summary>
  public static string JoinWithPrefix(string[] columns) {
    var builder = new StringBuilder();
    foreach (string column in columns) {
      builder.Append(TextLookup.jj(-103263543) + column + TextLookup.jj(-103243773));
    }
    return builder.ToString();
  }

  /// <summary>
  /// Does nothing unless the archive's constant parameters pass CommonParam.jeKosnt_E3. With one
  /// row or fewer, it logs a message and still shows the dialog with headings only.
  /// </summary>
  internal void ShowConsumptionDialog(ArchiveStructure archive, DataRowCollection rows, int valueColumn) {
    if (CommonParam.jeKosnt_E3(archive.treeStructure.ConstParam)) {
      var dialog = new ExportDialog(mainWindow);
      if (ShowIntervals) {
        dialog.TitleLabel.Content = TextLookup.jj(-103196072);
      } else {
        dialog.TitleLabel.Content = TextLookup.jj(-103195737);
      }
      dialog.TitleLabel.Content += TextLookup.jj(-103195764);
      if (rows.Count <= 1) mainWindow.ShowLogMessage(TextLookup.jj(-103195673));
      int i, timeColumn = 1;
      bool first = true;
      DateTime lastChange = default;
      if (UseModem) {
        dialog.Column1Text.Text += TextLookup.jj(-103195794);
        dialog.Column2Text.Text += TextLookup.jj(-103195781);
        dialog.Column3Text.Text += TextLookup.jj(-103195816);
        if (ShowIntervals) dialog.Column4Text.Text += TextLookup.jj(-103196502);
        dialog.TitleLabel.Content += TextLookup.jj(-103196447) + TariffPercent.ToString() + TextLookup.jj(-103196477);
      } else {
        dialog.Column1Text.Text += TextLookup.jj(-103195794);
        dialog.Column2Text.Text += TextLookup.jj(-103196449);
        dialog.Column3Text.Text += TextLookup.jj(-103195816);
        dialog.TitleLabel.Content += TextLookup.jj(-103196613) + TariffPercent.ToString() + TextLookup.jj(-103196477);
      }
      // A row is listed only when its value differs from the previous row. Its consumption covers
      // the time since the last listed change, which starts at row 0's timestamp.
      for (i = 1; i < rows.Count; i++) {
        double previous = Convert.ToDouble(rows[i - 1][valueColumn]), current = Convert.ToDouble(rows[i][valueColumn]);
        // Direct casts require column 1 to hold DateTime values; any other type throws
        // InvalidCastException.
        DateTime time = (DateTime)rows[i][timeColumn];
        if (Math.Abs(previous - current) > double.Epsilon) {
          if (first) lastChange = (DateTime)rows[0][timeColumn];
          double consumption = CalculateConsumption(time, lastChange, previous, current);
          lastChange = (DateTime)rows[i][timeColumn];
          dialog.Column1Text.Text += mainWindow.FormatDateShort(lastChange) + TextLookup.jj(-103268015);
          dialog.Column2Text.Text += current.ToString() + TextLookup.jj(-103268015);
          dialog.Column3Text.Text += consumption.ToString() + TextLookup.jj(-103268015);
          if (UseModem && ShowIntervals) {
            if (!first) {
              // Column 14 is read as a seconds counter. Example: a drop from 80 to 79 over 3600
              // seconds with TariffPercent 14 gives 0.01 × 14 / 1 × 1000 = 140.0.
              int currentSeconds = Convert.ToInt32(rows[i].ItemArray[14]), previousSeconds = Convert.ToInt32(rows[i - 1].ItemArray[14]);
              var rate = Math.Round((previous - current) / 100d * TariffPercent / ((currentSeconds - previousSeconds) / 3600d) * 1000d, 1);
              dialog.Column4Text.Text += rate.ToString() + TextLookup.jj(-103268015);
            } else {
              // The first listed change has no earlier change to measure from, so an empty line
              // keeps column 4 aligned with the others.
              dialog.Column4Text.Text += TextLookup.jj(-103268015);
            }
          }
          first = false;
        }
      }
      dialog.ShowDialog();
    }
  }

  /// <summary>
  /// The level drop is taken as a percentage and scaled by TariffPercent. Example: 80 to 70 with 14
  /// gives 1.4. Without ShowIntervals this returns 1400 (rounded to three decimals). With
  /// ShowIntervals over 10 hours it returns 0.14 × 1,000,000 = 140000, and equal times give a zero
  /// divisor.
  /// </summary>
  internal double CalculateConsumption(DateTime to, DateTime from, double startLevel, double endLevel) {
    double fraction = (startLevel - endLevel) / 100d;
    double energy = fraction * TariffPercent;
    double result = 0;
    if (ShowIntervals) {
      var span = to - from;
      double hours = span.TotalHours;
      double perHour = energy / hours;
      result = Math.Round(perHour * 1000000d, 0);
    } else {
      result = Math.Round(energy * 1000d, 3);
    }
    return result;
  }

  /// <summary>
  /// Same scaling as CalculateConsumption, divided by elapsed hours. Example: 80 to 70 over 7200
  /// seconds with TariffPercent 14 gives 1.4 / 2 × 1000 = 700.0. Zero seconds divides by zero and
  /// yields infinity or NaN.
  /// </summary>
  internal double CalculatePowerRate(long seconds, double startLevel, double endLevel) {
    double fraction = (startLevel - endLevel) / 100d;
    double used = fraction * TariffPercent;
    double hours = seconds / 3600d;
    return Math.Round((used / hours) * 1000d, 1);
  }

  /// <summary>
  /// Takes the input number from the device attributes (modem or standard field per UseModem) and
  /// finds the first child node with an ANALOGDATA tag on that input to get its name. It then
  /// returns the first table column whose name contains that name or equals the resource text for
  /// the diagnostic key. When nothing matches it returns 0, which cannot be told apart from a real
  /// match on column 0.
  /// </summary>
  internal int FindInputColumnIndex(ArchiveStructure archive, DataTable table) {
    int i, c, input;
    string diagnosticKey;
    string inputName = string.Empty;
    input = 0;
    if (UseModem) {
      input = ((OBJEKTDATA)archive.treeStructure.ZarizeniHW).AttribZarizeni.KapacitaBaterieModemu;
    } else {
      input = ((OBJEKTDATA)archive.treeStructure.ZarizeniHW).AttribZarizeni.KapacitaBaterie;
    }
    for (i = 0; i < ((OBJEKTDATA)archive.treeStructure.ZarizeniHW).OwnerTreeNodeStructure.Nodes.Count; i++) {
      if (((OBJEKTDATA)archive.treeStructure.ZarizeniHW).OwnerTreeNodeStructure.Nodes[i].Tag is ANALOGDATA
          && ((ANALOGDATA)((OBJEKTDATA)archive.treeStructure.ZarizeniHW).OwnerTreeNodeStructure.Nodes[i].Tag).Vstup == input) {
        inputName = ((OBJEKTCISLODATA)((OBJEKTDATA)archive.treeStructure.ZarizeniHW).OwnerTreeNodeStructure.Nodes[i].Tag).Nazev;
        break;
      }
    }
    int index = 0;
    diagnosticKey = string.Empty;
    if (UseModem) {
      diagnosticKey = Telves.Comms.Core.Constants.TxtPoleDiagnosticsE3Pom[DIAGNOSTIC_MODE_E3.LCT_MODEM];
    } else {
      diagnosticKey = Telves.Comms.Core.Constants.TxtPoleDiagnosticsE3Pom[DIAGNOSTIC_MODE_E3.DEFAULT_MODE];
    }
    for (c = 0; c < table.Columns.Count; c++) {
      // If no analog node matched, inputName stays empty and only the diagnostic name is compared.
      if ((inputName.Length > 0 && table.Columns[c].ColumnName.Contains(inputName)) || table.Columns[c].ColumnName == Telves.Comms.Core.ResourceString.GetString(diagnosticKey)) {
        index = c;
        break;
      }
    }
    return index;
  }

  /// <summary>
  /// Counts rows whose column 1 date falls before 2010 and lists their column 0 and timestamp. With
  /// none, the header is collapsed and the title shows the uppercased OK resource; otherwise it
  /// shows the count.
  /// </summary>
  internal void ShowOldDataWarning(DataTable table) {
    var dialog = new ExportDialog(mainWindow);
    int count = 0;
    string title;
    for (int i = 0; i < table.Rows.Count; i++) {
      if (((DateTime)table.Rows[i].ItemArray[1]).Year < 2010) {
        count++;
        dialog.Column1Text.Text += TextLookup.jj(-103196645) + table.Rows[i].ItemArray[0].ToString() + TextLookup.jj(-103268015);
        dialog.Column2Text.Text += ((DateTime)table.Rows[i].ItemArray[1]).ToString() + TextLookup.jj(-103268015);
      }
    }
    title = TextLookup.jj(-103196652);
    dialog.HeaderBorder.Visibility = Visibility.Visible;
    if (count == 0) {
      dialog.HeaderBorder.Visibility = Visibility.Collapsed;
      dialog.TitleLabel.Content = title + CommonCore.Properties.Resources.sOK.ToUpper() + TextLookup.jj(-103266843);
    } else {
      dialog.TitleLabel.Content = title + TextLookup.jj(-103196603) + count.ToString();
    }
    dialog.ShowDialog();
  }

  /// <summary>
  /// Each line of the written file must have no more ';'-separated cells than the first line, since
  /// the widths array is sized from it. The first pass finds each column's widest cell and the
  /// second pads every cell to that width plus 5.
  /// </summary>
  internal void SaveFormattedReport(string path) {
    var builder = new StringBuilder();
    string[] lines = File.ReadAllLines(path);
    int[] widths = new int[lines[0].Split(';').Length];
    foreach (string line in lines) {
      string[] cells = line.Split(';');
      for (int i = 0; i < cells.Length; i++) {
        string cell = cells[i].Replace(TextLookup.jj(-103263543), string.Empty);
        widths[i] = Math.Max(widths[i], cell.Length);
      }
    }
    foreach (string line in lines) {
      string[] cells = line.Split(';');
      for (int i = 0; i < cells.Length; i++) {
        string cell = cells[i].Replace(TextLookup.jj(-103263543), string.Empty);
        int width = widths[i] + 5;
        // PadRight already makes the cell at least width long, and no cell exceeds widths[i], so
        // Substring only fixes the length at exactly width.
        string padded = cell.PadRight(width).Substring(0, width);
        builder.Append(padded);
      }
      builder.AppendLine();
    }
    var dialog = new ExportDialog(mainWindow);
    if (ShowIntervals) {
      dialog.TitleLabel.Content = TextLookup.jj(-103196072);
    } else {
      dialog.TitleLabel.Content = TextLookup.jj(-103195737);
    }
    dialog.TitleLabel.Content += TextLookup.jj(-103196278);
    if (UseModem) {
      dialog.TitleLabel.Content += TextLookup.jj(-103196447) + TariffPercent.ToString() + TextLookup.jj(-103196477);
    } else {
      dialog.TitleLabel.Content += TextLookup.jj(-103196613) + TariffPercent.ToString() + TextLookup.jj(-103196477);
    }
    // The aligned text is shown in the file-name box, with the button panel and header hidden and
    // the window sized to 90% of the primary screen.
    dialog.FileNameBox.Text = builder.ToString();
    dialog.FooterBorder.Visibility = Visibility.Visible;
    dialog.ButtonPanel.Visibility = Visibility.Collapsed;
    dialog.HeaderBorder.Visibility = Visibility.Collapsed;
    dialog.WindowStartupLocation = WindowStartupLocation.CenterScreen;
    dialog.Height = SystemParameters.PrimaryScreenHeight * 0.9;
    dialog.Width = SystemParameters.PrimaryScreenWidth * 0.9;
    dialog.ResizeMode = ResizeMode.CanResize;
    dialog.ShowDialog();
  }
}
