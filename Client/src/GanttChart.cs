using System.Windows.Media;
using System; 

namespace Client
{
    /// <summary>
    /// Static state means every chart shares one scale. Call SetOneDayPxSize before computing
    /// element sizes.
    /// </summary>
    public static class GanttChart
    {
        private static double oneDayInPxWidth;
        private static double oneElementInPxHeight;
        private static int _elementVerticalPadding = 1;
        private static int _elementHorizontalPadding = 1;
        private static int _totalTasks;
        private static Color _ganttFillColor = Colors.White;

        public static int ElementVerticalPadding
        {
            get { return _elementVerticalPadding; }
        }

        public static int ElementHorizontalPadding
        {
            get { return _elementHorizontalPadding; }
        }

        public static Color GanttFillColor
        {
            get { return _ganttFillColor; }
            set { _ganttFillColor = value; }
        }

        /// <summary>
        /// Gets or sets the OneDayInPxWidth
        /// </summary>
        public static double OneDayInPxWidth
        {
            get { return oneDayInPxWidth; }
            set { oneDayInPxWidth = value; }
        }

        /// <summary>
        /// Gets or sets the OneElementInPxHeight
        /// </summary>
        public static double OneElementInPxHeight
        {
            get { return oneElementInPxHeight; }
            set { oneElementInPxHeight = value; }
        }
        /// <summary>
        /// Gets or sets the TotalTasks
        /// </summary>
        public static int TotalTasks
        {
            get { return _totalTasks; }
            set { _totalTasks = value; }
        }


        /// <summary>
        /// Function to calculate how far the Gantt Element (task) should move per day
        /// If the days are set to 5 (on the x-axis) then the element (task) will move 1/5th of the way each time 
        /// Return the X-Axis of the element coordinate
        /// </summary>
        /// <param name="startTime">
        /// The start time of this element
        /// </param>
        /// <param name="endTime">
        /// The end time of this element
        /// </param>
        public static double GetElementXCoordinate(DateTime startTime, DateTime endTime)
        {
            double elementDurationInDays = (endTime - startTime).TotalDays;
            // This is a width, not a position. For example, 3 days at 40 px per day with padding 1
            // gives 3*40 + 3*1 = 123 px. An endTime before startTime gives a negative result.
            double elementXAxisWidth = elementDurationInDays * OneDayInPxWidth + (elementDurationInDays * ElementVerticalPadding);
            return elementXAxisWidth;
        }

        public static void SetOneDayPxSize(double windowWidth, int projectLengthInDays)
        {
            // This is double division, so a projectLengthInDays of 0 gives Infinity, or NaN when
            // the width is also 0. It is not an exception.
            double onePxDay = windowWidth / projectLengthInDays;
            // The width is clamped to at least 25 px. For example, 1000 px over 50 days gives 20,
            // which becomes 25, so the chart is 1250 px wide and wider than the window.
            if (onePxDay > 25)
                OneDayInPxWidth = onePxDay;
            else
                OneDayInPxWidth = 25; // done to fit in the application at large project sizes
        }

        public static System.Windows.Controls.Label CreateLabel(Color fillColor, double width, double height, string labelText)
        {
            // A new brush is created for each label.
            System.Windows.Controls.Label newElement = new System.Windows.Controls.Label
            {
                Width = width, 
                Height = height,
                Background = new SolidColorBrush(fillColor),
                Content = labelText 
            };

            return newElement;
        }
    }
}
