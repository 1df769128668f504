using DevExpress.Xpf.Charts;
using System.Windows.Controls;
using System.Windows;

#region Статические методы

/// <summary>
/// Расширение графика
/// </summary>
public static class ChartHelpers
{
    /// <summary>
    /// Установка интервала для вертикальной оси
    /// </summary>
    /// <param name="axis">Ось</param>
    public static void ShowAxisZeroLevel(AxisY2D axis)
    {
        // A new axis may have no WholeRange, and the attached property below needs a Range object
        // to sit on.
        if (axis.WholeRange == null) axis.WholeRange = new Range();
        // Passing false stops the range from always stretching to include zero, so it fits the
        // data instead.
        AxisY2D.SetAlwaysShowZeroLevel(axis.WholeRange, false);
    }

    /// <summary>
    /// Обработчик события нажатия на кнопку отображения легенды
    /// </summary>
    /// <param name="chart">График</param>
    /// <param name="checkBox">Кнопка</param>
    public static void SetLegendVisibility(ChartControl chart, CheckBox checkBox)
    {
        // событие отображения легенды
        if (Equals(checkBox.IsChecked, true))
            chart.Legend.Visible = true;
        else
            chart.Legend.Visible = false;
    }

    /// <summary>
    /// Обработчик события нажатия на кнопку включения выбора осей
    /// </summary>
    /// <param name="chart">График</param>
    /// <param name="xyDiagram">Диаграмма</param>
    public static void EnableNavigation(ChartControl chart, XYDiagram2D xyDiagram)
    {
        // This lets the chart receive WPF touch manipulation events alongside the axis navigation.
        chart.IsManipulationEnabled = true;
        xyDiagram.EnableAxisXNavigation = true;
        xyDiagram.EnableAxisYNavigation = true;
    }

    /// <summary>
    /// Создание легенды
    /// </summary>
    /// <param name="chart">График</param>
    public static void ConfigureLegend(ChartControl chart)
    {
        // Any existing legend is replaced. CheckBox markers let the user toggle series from the
        // legend.
        chart.Legend = new Legend();
        chart.Legend.HorizontalPosition = HorizontalPosition.RightOutside;
        chart.Legend.VerticalPosition = VerticalPosition.Top;
        chart.Legend.MarkerMode = LegendMarkerMode.CheckBox;
        chart.Legend.Visible = true;
    }

    /// <summary>
    /// Функция добавления заголовка
    /// </summary>
    /// <param name="chart">График</param>
    /// <param name="title">Заголовок</param>
    public static void AddChartTitle(ChartControl chart, string title)
    {
        Title mainTitle = new Title();
        mainTitle.HorizontalAlignment = HorizontalAlignment.Center;
        chart.Titles.Add(mainTitle);
        // The text goes to the newly added title.
        mainTitle.Content = title;
    }

    /// <summary>
    /// Выбирает или снимает выбор серий на графике в зависимости от состояния ChechBox
    /// </summary>
    /// <param name="chart"></param>
    /// <param name="value"></param>
    /// <param name="chk"></param>
    public static void UpdateSeriesLegend(ChartControl chart, bool value, CheckBox chk)
    {
        // With no diagram there are no series, and the checkbox is left unchanged.
        if (chart.Diagram == null)
            return;

        foreach (Series serie in chart.Diagram.Series)
        {
            serie.CheckedInLegend = value;
        }
        chk.IsChecked = value;

        // This forces a synchronous layout pass, so the legend checkboxes redraw at once.
        chart.UpdateLayout();
    }

    #endregion
}
