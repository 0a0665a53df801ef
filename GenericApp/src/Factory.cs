/*
 * Picks the study's timeline, survey package event synchronisation, notification planner, UI
 * settings and survey engine by Constants.CurrentProject. The timeline of a project is made once
 * and kept, because it holds the current status, period and survey package event between calls;
 * the synchronisation classes and the engines keep their own single instance.
 */
using System.Collections.Generic;
using App.UI;
using GenericApp.Timing;
using GenericApp.UI;
using SurveyEngine;
using SurveyEngine.Other;

namespace GenericApp
{
    /// <summary>
    /// Each property or method picks by Constants.CurrentProject at the moment it is read, so
    /// changing the project changes what every later read returns.
    /// </summary>
    public static class Factory
    {
        /// <summary>
        /// One timeline per project, kept for the app's lifetime; switching CurrentProject to
        /// another project and back returns the earlier timeline with the state it held.
        /// </summary>
        private static readonly Dictionary<Project, TimeLine> _timeLines = new Dictionary<Project, TimeLine>();

        /// <summary>
        /// Created on the first read for the current project and returned unchanged on every later
        /// read for that project.
        /// </summary>
        public static TimeLine TimeLine
        {
            get
            {
                if (!_timeLines.ContainsKey(Constants.CurrentProject))
                {
                    _timeLines[Constants.CurrentProject] = CreateTimeLine();
                }
                return _timeLines[Constants.CurrentProject];
            }
        }

        /// <summary>
        /// Fortitude has its own timeline here; any project not listed, such as Tender, gets
        /// TimeLineGeneral.
        /// </summary>
        private static TimeLine CreateTimeLine()
        {
            switch (Constants.CurrentProject)
            {
                case Project.Persuade:
                    return new TimeLinePersuade();
                case Project.Measure:
                    return new TimeLineMeasure();
                case Project.MeasureLinaclotide:
                    return new TimeLineMeasureLinaclotide();
                case Project.MeasureDortebex:
                    return new TimeLineMeasureDortebex();
                case Project.Fortitude:
                    return new TimeLineFortitude();
                default:
                    return new TimeLineGeneral();
            }
        }

        /// <summary>
        /// Unlike TimeLine, this has no Fortitude case, so Fortitude falls to the general class.
        /// Each read returns that class's GetInstance result instead of a cached entry here.
        /// </summary>
        public static SynchroniseSurveyPackageEvents SynchroniseSurveyPackageEvents
        {
            get
            {
                switch (Constants.CurrentProject)
                {
                    case Project.Persuade:
                        return SynchroniseSurveyPackageEventsPersuade.GetInstance();
                    case Project.Measure:
                        return SynchroniseSurveyPackageEventsMeasure.GetInstance();
                    case Project.MeasureLinaclotide:
                        return SynchroniseSurveyPackageEventsMeasureLinaclotide.GetInstance();
                    case Project.MeasureDortebex:
                        return SynchroniseSurveyPackageEventsMeasureDortebex.GetInstance();
                    default:
                        return SynchroniseSurveyPackageEventsGeneral.GetInstance();
                }
            }
        }

        /// <summary>
        /// A new planner is built on every read, so nothing set on one planner carries over to the
        /// next read. Fortitude and Tender both get NotificationPlannerGeneral.
        /// </summary>
        public static NotificationPlanner NotificationPlanner
        {
            get
            {
                switch (Constants.CurrentProject)
                {
                    case Project.Persuade:
                        return new NotificationPlannerPersuade();
                    case Project.Measure:
                        return new NotificationPlannerMeasure();
                    case Project.MeasureLinaclotide:
                        return new NotificationPlannerMeasureLinaclotide();
                    case Project.MeasureDortebex:
                        return new NotificationPlannerMeasureDortebex();
                    default:
                        return new NotificationPlannerGeneral();
                }
            }
        }

        /// <summary>
        /// A new settings object on every read; Fortitude has its own case, and every unlisted
        /// project, Tender included, gets TenderUISettings.
        /// </summary>
        public static IUISettings UiSettings
        {
            get
            {
                switch (Constants.CurrentProject)
                {
                    case Project.Persuade:
                        return new PersuadeUISettings();
                    case Project.Measure:
                        return new MeasureUISettings();
                    case Project.MeasureLinaclotide:
                        return new MeasureLinaclotideUISettings();
                    case Project.MeasureDortebex:
                        return new MeasureDortebexUISettings();
                    case Project.Fortitude:
                        return new FortitudeUISettings();
                    default:
                        return new TenderUISettings();
                }
            }
        }

        /// <summary>
        /// Reads SubjectId at call time and passes it to the engine's GetInstance. Before a subject
        /// is set, SubjectId is 0 and 0 is what gets passed. Fortitude falls to EngineGeneral.
        /// </summary>
        public static Engine Engine()
        {
            var subjectId = AppSettings.GetInstance().SubjectId;
            switch (Constants.CurrentProject)
            {
                case Project.Persuade:
                    return EnginePersuade.GetInstance(subjectId);
                case Project.Measure:
                    return EngineMeasure.GetInstance(subjectId);
                case Project.MeasureLinaclotide:
                    return EngineMeasureLinaclotide.GetInstance(subjectId);
                case Project.MeasureDortebex:
                    return EngineMeasureDortebex.GetInstance(subjectId);
                default:
                    return EngineGeneral.GetInstance(subjectId);
            }
        }
    }
}
