/*
 * Sets up the custom gamma chart in two parts. GammaEditWindow holds the chart settings: axis,
 * sub-type, run type, check boxes, style and the gamma context as ChartData. Switching between the
 * absolute and relative sub-type rewrites the Y axis range. GammaEditVM reads that window to build
 * two series. The measured series comes from the current curve's GammaPoints and the target series
 * from its SplinePoints. Both are rebuilt whenever the context options report a CustomGamma
 * change.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Linq.Expressions;

using Cal.CalIO;
using CalMAN_Workflow;
using GammaEditor.Properties;
using CalBinding;

namespace GammaEditor
{
    public class GammaEditWindow : IBaseChartWindow, IBaseLineChartWindow, INotifyPropertyChanged
    {
        #region Construction
        public GammaEditWindow(CalContext gammaContext, CalAppContext mainAppContext)
        {
            // Must run before SetAxis at the end of the constructor, because SetAxis writes into
            // AxisProp.Y and would find it null.
            AxisProp = InitAxis();
            SubTypeProps = new SubTypeChartProperty(new ChartSubType[]{ ChartSubType.CustomGammaAbsolute , ChartSubType.CustomGammaRelative });
            // Relative is selected before the handler is attached. The explicit SetAxis call at
            // the end of the constructor therefore applies the first range exactly once.
            SubTypeProps.SelectedSubType = ChartSubType.CustomGammaRelative;
            SubTypeProps.PropertyChanged += SubTypeProps_PropertyChanged;
            RunTypeProp = new RunTypeProperty(new RunType[] { RunType.GrayScale }, mainAppContext);
            SinglePoint = new CheckBoxProperty(CheckBoxTypes.ShowTargets);
            Interactive = new CalMAN_Workflow.CheckBoxProperty(CheckBoxTypes.Interactive);
            Interactive.IsRequested = true;
            Interactive.IsBoxEnabled = true;

            ShowTitle = new CalMAN_Workflow.CheckBoxProperty(CheckBoxTypes.ShowTitle);
            ShowTitle.IsRequested = false;
            ChartStyleProp = new ChartStyleProperty(new[] { CalMAN_Workflow.ChartStyle.None });
            // The view model's binding paths all start with "ChartData.", so they resolve against
            // this window through this property.
            ChartData = gammaContext;

            
            SetAxis(SubTypeProps.SelectedSubType);
        }

        void SubTypeProps_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Matches on the property name string, so renaming SelectedSubType would break the
            // axis update without a compile error.
            if (e.PropertyName == "SelectedSubType")
            {
                SetAxis(SubTypeProps.SelectedSubType);
            }
        }
        #endregion Construction
        #region Axis Initialization

        private AxisProperty InitAxis()
        {
            // The Y range set here (0 to 3.5, ticks of 0.25) is replaced by SetAxis before the
            // constructor returns.
            AxisProperty axisProp = new AxisProperty(new ZeroRootedAxis(5))
            {
                CurrentMode = AxisMode.Manual,
                Y = { Min = 0,
                        Max = 3.5,
                        Tick = .25
                    }
            };

            return axisProp;
        }

        private void SetAxis(ChartSubType currentSubType)
        {
            // Relative plots gamma values, shown from 0.75 to 4 in 0.25 steps, which gives 14
            // gridlines. Every other sub-type falls to the 0 to 1 range in 0.1 steps.
            if (currentSubType == ChartSubType.CustomGammaRelative)
            {
                AxisProp.Y.Min = 0.75;
                AxisProp.Y.Max = 4;
                AxisProp.Y.Tick = 0.25;
            }
            else
            {
                AxisProp.Y.Min = 0;
                AxisProp.Y.Max = 1;
                AxisProp.Y.Tick = 0.1;
            }
        }

        #endregion Axis Initialization
        #region Properties

        public AxisProperty AxisProp { get; private set; }
        public SubTypeChartProperty SubTypeProps { get; private set; }
        public RunTypeProperty RunTypeProp { get; private set; }
        public CheckBoxProperty SinglePoint { get; private set; }
        public CheckBoxProperty Interactive { get; private set; }
        public ChartStyleProperty ChartStyleProp { get; private set; }
        public CalContext ChartData { get; private set; }
        public CheckBoxProperty ShowTitle { get; private set; }
        #endregion Properties

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Copies the handler to a local first, so a subscriber that detaches between the null
        /// check and the call cannot cause a null invocation.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            var temp = PropertyChanged;
            if (null != temp) temp(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion INotifyPropertyChanged
    }
    /// <summary>
    /// View model for the gamma chart. It turns the window's sub-type and the current custom gamma
    /// into series bindings.
    /// </summary>
    class GammaEditVM : BaseChartVM, IBarLineColumnVM
    {
        /// <summary>
        /// Null if ChartWindow is not a GammaEditWindow. Every override below dereferences it.
        /// </summary>
        public GammaEditWindow WindowData { get { return ChartWindow as GammaEditWindow;} } 
        public IBaseLineChartWindow LineChartWindow { get { return ChartWindow as IBaseLineChartWindow; } } 

        #region Construction

        public GammaEditVM(GammaEditWindow ownerWindow, ChildWindowBaseVM windowContext)
            : base(ownerWindow, windowContext)
        {

            // Series bindings are built here for the selected sub-type and curve, and rebuilt
            // when another curve is picked.
            SetMeasured();
            SetTargets();
            XAxisType = AxisType.Linear;
            YAxisType = AxisType.Linear;
            // After this, assigning a different curve to Options.CustomGamma redraws the chart.
            ownerWindow.ChartData.Options.PropertyChanged += OptionsVM_PropertyChanged;
        }

        void OptionsVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Both series depend on the curve, so both are rebuilt together.
            if (e.PropertyName == "CustomGamma")
            {
                SetMeasured();
                SetTargets();
            }
        }

        #endregion Construction

        #region Override
        protected override AxisType GetXAxisType()
        {
            return AxisType.Linear;
        }

        public override void SetMeasured()
        {
            // Only an editable curve gets a measured series. Otherwise the list is emptied, so the
            // previous curve's line does not stay on screen.
            if (WindowData.ChartData.Options.CustomGamma.Editable == true)
            {
                string bindingPath = "";
                Expression<Func<MeasureDataPoint, double>> positionBinding = null;
                string positionPath = @"UnitStimulusPercent";
                bindingPath = "ChartData.Options.CustomGamma.GammaPoints";
                // X always comes from UnitStimulusPercent. Y is Yn for the absolute sub-type and
                // GammaAbsolute for the relative one, which matches the axis ranges set by
                // SetAxis.
                if(WindowData.SubTypeProps.SelectedSubType == ChartSubType.CustomGammaAbsolute)
                {
                    positionBinding = (point) => point.Yn;
                }
                else
                {
                    positionBinding = (point) => point.GammaAbsolute;
                }
                        
                MeasuredBindings = new List<SeriesBindingInfo>()
                    {
                        new SeriesBindingInfo(WindowData, bindingPath, positionPath, positionBinding)
                    {
                        // A zero transition makes point edits redraw at once instead of animating.
                        SeriesDisplayType = ChartStyle.LineLine,
                        TransitionDuration = TimeSpan.FromMilliseconds(0)
                    }
                    };
            }
            else
            {
                MeasuredBindings = new List<SeriesBindingInfo>();
            }
        }

        /// <summary>
        /// Fixed at 10. Both axes here are linear, so the value applies only to code that reads it.
        /// </summary>
        public int LogBase
        {
            get
            {
                return 10;
            }
        }
        public override void SetTargets()
        {
            // This initial path is replaced by the SplinePoints path before the binding is built.
            string xPath = @"ChartData.Data.GrayScaleData.Measurements.LuminanceTargetCollection";

            Expression<Func<MeasureDataPoint, double>> positionBinding = null;
            string positionPath = @"UnitStimulusPercent";
            var tagStyle = ChartStyle.None;
            if (WindowData.SubTypeProps.SelectedSubType == ChartSubType.CustomGammaAbsolute)
            {
                positionBinding = (point) => point.Yn;
            }
            else
            {
                positionBinding = (point) => point.GammaAbsolute;
            }

            // Requires Measurements to be a LuminanceRampCollection. For any other type the
            // as-cast gives null and the member access throws.
            string targetCollectionName = (ChildWindowContext.ChildCalContext.Data.GrayScaleData.Measurements as LuminanceRampCollection).LuminanceTargetCollection;
            
            xPath = "ChartData.Options.CustomGamma.SplinePoints";
            // The target series draws the curve's spline points in yellow, and its display style
            // is ChartStyle.None.
            TargetBindings = new List<SeriesBindingInfo>()
            {
                new SeriesBindingInfo(WindowData, xPath, positionPath, positionBinding, new UniformSeriesColor(Color.Yellow))
                {
                    SeriesDisplayType = tagStyle,
                    TransitionDuration = System.TimeSpan.FromMilliseconds(0)
                } // end new CalMAN_Workflow.SeriesBindingInfo
            };
        }
        #endregion Override
    }
}
