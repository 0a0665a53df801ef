/*
 * Works out which phase of a screening-then-treatment survey schedule the subject is in, using the
 * locally synchronised survey package events, today's date and an inclusion decision that is
 * cached in settings and refreshed from the database when a connection is available. The
 * constructor runs SetPeriod, which sets the inherited CurrentStatus and, in survey phases,
 * CurrentSurveyPackageEventId. While doing so it may mark overdue packages as taken too late,
 * register a screening outcome event action through CheckFormula, or create the treatment package
 * events and plan their notifications once inclusion is confirmed. DisplayText, NotificationId and
 * CheckOldSurveyPackageEvents all branch on CurrentStatus, so their results depend on SetPeriod
 * having run first.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SurveyEngine.Database;
using SurveyEngine.Database.Model;
using Plugin.Settings;
using SurveyEngine;
using SurveyEngine.Other;

namespace GenericApp.Timing
{
    public class TimeLinePersuade: TimeLine
    {
        public TimeLinePersuade()
        {
            // Status is fixed once, at construction; a new instance is needed to re-evaluate it
            // after the date or the data changes.
            SetPeriod();
        }


		public override Dictionary<int, int> EventActions
		{
			get
			{
				return EventActionsPersuade.ScreeningEventActionIds;
			}
		}

		public override DateTime StartDate
		{
			get
			{
				DateTime date;
				// The start date is read from the registry entry for the screening start event
				// action, not from the package events.
				new ZalletroDatabase().RetrieveStartDate(AppSettings.GetInstance().SubjectId, EventActionsPersuade.StartDateEventActionIdScreening, out date);
				return date;
			}
		}

		public int NotificationId
		{
			get
			{
				// The result is the survey day number, shifted by 14 during treatment; for
				// example, day 3 gives 17 in TreatmentOnGoing and 3 in every other status.
				switch (CurrentStatus)
				{
					case Status.TreatmentNotStartedYet:
					case Status.WaitingForInclusion:
						return DayOfSurvey;
					case Status.TreatmentOnGoing:
						return DayOfSurvey + 14;
					default:
						return DayOfSurvey;
				}
			}
		}

		public override string DisplayText
        {
            get
            {
                switch (CurrentStatus)
                {
					case Status.PreStudy:
						return "Het onderzoek is nog niet begonnen.";
					case Status.SurveyNotStartedYet:
						// The screening start is taken from the event for the first screening key;
						// SetPeriod only reaches this status after confirming that such an event
						// exists.
						var startSurveyPeriodDate = Factory.SynchroniseSurveyPackageEvents.SurveyPackageEvents(AppSettings.GetInstance().SubjectId)
							.First(sp => sp.LDOT_SETFINISHED_EAID == EventActionsPersuade.ScreeningEventActionIds.First().Key).STARTDATE.Date;
	                    // The date is joined without zero padding, so day 5 of month 3 is shown as
	                    // "5-3-" followed by the year.
	                    return string.Concat("De pre-onderzoeksperiode begint op ", startSurveyPeriodDate.Day, "-", startSurveyPeriodDate.Month, "-", startSurveyPeriodDate.Year);
					case Status.SurveyOngoing:
					case Status.TreatmentOnGoing:
						return string.Empty;
					case Status.WaitingForInclusion:
						return "De onderzoeker neemt contact met u op. Door op de onderstaande knop te klikken kunt u kijken of er al een startdatum voor de onderzoeksperiode bekend is.";
					case Status.InclusionRejected:
						return "Helaas komt u niet in aanmerking voor deelname aan het onderzoek.";
					case Status.TreatmentNotStartedYet:
						var startTreatmentPeriodDate = Factory.SynchroniseSurveyPackageEvents.SurveyPackageEvents(AppSettings.GetInstance().SubjectId)
							.First(sp => sp.LDOT_SETFINISHED_EAID == EventActionsPersuade.TreatmentEventActionIds.First().Key).STARTDATE.Date;
						return string.Concat("De onderzoeksperiode begint op ", startTreatmentPeriodDate.Day, "-", startTreatmentPeriodDate.Month, "-", startTreatmentPeriodDate.Year);
					case Status.StudyEnded:
						return "De onderzoeksperiode is afgelopen.";
					default:
						return string.Empty;
				}
            }
        }

        /// <summary>
        /// Closes screening or treatment packages that were left unanswered, depending on which
        /// phase is current.
        /// </summary>
        protected override void  CheckOldSurveyPackageEvents()
        {
            var oldSurveyEventActionIds = new Dictionary<int, int>();
	        // For statuses other than the three listed, the dictionary stays empty, so the Where
	        // below matches nothing and the loop does no work.
	        switch (CurrentStatus)
	        {
		        case Status.SurveyOngoing:
		        case Status.WaitingForInclusion:
					oldSurveyEventActionIds = EventActionsPersuade.ScreeningEventActionIds;
					break;
				case Status.TreatmentOnGoing:
					oldSurveyEventActionIds = EventActionsPersuade.TreatmentEventActionIds;
					break;
			}

			foreach (var sp in Factory.SynchroniseSurveyPackageEvents.SurveyPackageEvents(AppSettings.GetInstance().SubjectId)
				.Where(sp => oldSurveyEventActionIds.Any(o => o.Key == sp.LDOT_SETFINISHED_EAID)))
			{
				if (sp.COMPLETED_SURVEYEVENT == 0)
				{
					// Only packages whose start day is already past are closed; a package starting
					// today can still be answered.
					if (sp.STARTDATE.Date < DateTime.Now.Date)
					{
						sp.COMPLETED_SURVEYEVENT = (int)CompletedSurveyEventType.TakenTooLate;
						SURVEY_PACKAGE_EVENT.UpdateItem(sp);
						// Besides persisting the TakenTooLate mark, the package's deactivate event
						// action is registered for the subject.
						new ZalletroDatabase().SetEventAction(AppSettings.GetInstance().SubjectId, sp.LDOT_DEACTIVATE_EAID);
					}
				}
			}
	        
        }

        protected override void SetPeriod()
        {
            var currentDate = DateTime.Now.Date;
			// The lookup uses the last screening key. It is dereferenced only inside the branch
			// that runs after a First lookup on the same key has succeeded, so it is non-null
			// there.
			var firstPackageEvent = Factory.SynchroniseSurveyPackageEvents.SurveyPackageEvents(AppSettings.GetInstance().SubjectId)
				.FirstOrDefault(sp => sp.LDOT_SETFINISHED_EAID == EventActionsPersuade.ScreeningEventActionIds.Last().Key);

			//PRE-STUDY
			if (Factory.SynchroniseSurveyPackageEvents.SurveyPackageEvents(AppSettings.GetInstance().SubjectId)
				.All(sp => sp.LDOT_SETFINISHED_EAID != EventActionsPersuade.ScreeningEventActionIds.First().Key))
			{
				// Returning here means every later First lookup on the first screening key is
				// guaranteed to find a match.
				CurrentStatus = Status.PreStudy;
				return;
			}

			//Nog niet in looptijd PERSUADE vragnelijst
			if (currentDate < Factory.SynchroniseSurveyPackageEvents.SurveyPackageEvents(AppSettings.GetInstance().SubjectId)
				.First(sp => sp.LDOT_SETFINISHED_EAID == EventActionsPersuade.ScreeningEventActionIds.First().Key).STARTDATE.Date)
			{
				CurrentStatus = Status.SurveyNotStartedYet;
				return;
			}

			//SurveyOngoing
			if (currentDate == Factory.SynchroniseSurveyPackageEvents.SurveyPackageEvents(AppSettings.GetInstance().SubjectId)
				.First(sp => sp.LDOT_SETFINISHED_EAID == EventActionsPersuade.ScreeningEventActionIds.Last().Key).STARTDATE.Date)
			{
				if (firstPackageEvent.COMPLETED_SURVEYEVENT != 0)
				{
					CurrentStatus = Status.WaitingForInclusion;
					// CheckFormula must run before CheckInclusion, because it may register the
					// screening outcome for the subject.
					CheckFormula();
					CheckInclusion(currentDate);
				}
				else
				{
					CurrentStatus = Status.SurveyOngoing;
					SetCurrentEventActionId(currentDate);
				}
			}
			else
			{
				if (currentDate < Factory.SynchroniseSurveyPackageEvents.SurveyPackageEvents(AppSettings.GetInstance().SubjectId)
					.First(sp => sp.LDOT_SETFINISHED_EAID == EventActionsPersuade.ScreeningEventActionIds.Last().Key).STARTDATE.Date
					&& currentDate >= Factory.SynchroniseSurveyPackageEvents.SurveyPackageEvents(AppSettings.GetInstance().SubjectId)
						.First(sp => sp.LDOT_SETFINISHED_EAID == EventActionsPersuade.ScreeningEventActionIds.First().Key).STARTDATE.Date)
				{
					CurrentStatus = Status.SurveyOngoing;
					SetCurrentEventActionId(currentDate);
				}
				else
				{
					CheckInclusion(currentDate);
				}
				
			}

			// This runs after CurrentStatus is settled, because it picks its package set from that
			// status. The early returns above skip it for PreStudy and SurveyNotStartedYet.
			CheckOldSurveyPackageEvents();

			if (currentDate > Factory.SynchroniseSurveyPackageEvents.SurveyPackageEvents(AppSettings.GetInstance().SubjectId)
				.First(sp => sp.LDOT_SETFINISHED_EAID == EventActionsPersuade.ScreeningEventActionIds.Last().Key).STARTDATE.Date)
			{
				// After the last screening day, the formula is checked on every run. On that day
				// itself, it was already checked above, but only if the last package was
				// completed.
				CheckFormula();
			}
	        
        }

		private void CheckInclusion(DateTime currentDate)
		{
			// With no stored value and no connection, the default 0 is used, which leads to
			// InclusionRejected.
			var isIncluded = CrossSettings.Current.GetValueOrDefault("IsIncluded", 0);
			if (Connectivity.GetInstance().ConnectionAvailable(false))
			{
				isIncluded = new ZalletroDatabase().IsIncluded(AppSettings.GetInstance().SubjectId.ToString(), EventActionsPersuade.InclusionConfirmedEventActionId,
					 EventActionsPersuade.InclusionRejectedEventActionId);
				// The fetched value is cached, so later offline runs reuse the last known
				// decision.
				CrossSettings.Current.AddOrUpdateValue("IsIncluded", isIncluded);
			}

				// The values -1, 0 and 1 mean waiting, rejected and included. Any other value
				// leaves CurrentStatus as the caller set it.
				switch (isIncluded)
				{
					case -1:
						CurrentStatus = Status.WaitingForInclusion;
						break;
					case 0:
						CurrentStatus = Status.InclusionRejected;
						break;
					case 1:
						// No treatment events exist yet, so they are built from the treatment
						// start date registered by the researcher.
						if (Factory.SynchroniseSurveyPackageEvents.SurveyPackageEvents(AppSettings.GetInstance().SubjectId)
							.All(sp => sp.LDOT_SETFINISHED_EAID != EventActionsPersuade.TreatmentEventActionIds.First().Key))
						{
							DateTime treatmentStartDate;
							new ZalletroDatabase().RetrieveStartDate(AppSettings.GetInstance().SubjectId, EventActionsPersuade.StartDateEventActionIdTreatment, out treatmentStartDate);
							// DateTime.MinValue here means no treatment start date has been
							// registered, so the subject keeps waiting.
							if (treatmentStartDate != DateTime.MinValue)
							{
								Factory.SynchroniseSurveyPackageEvents.CreateSurveyPackageEvents(new List<DateTime> { treatmentStartDate }, 6);
								Factory.SynchroniseSurveyPackageEvents.ResetSurveyPackageEvents();
								// Notifications are planned only for the package events after the
								// first 16.
								Factory.NotificationPlanner.PlanNotificationDailySeries(treatmentStartDate, 15, 56,
									Factory.SynchroniseSurveyPackageEvents.SurveyPackageEvents(AppSettings.GetInstance().SubjectId).Skip(16).ToList());

								// The recursive call re-reads the events. Once an event with the
								// first treatment key exists, it skips this branch and goes on to
								// the date checks below.
								CheckInclusion(currentDate);
							}
							else
							{
								CurrentStatus = Status.WaitingForInclusion;
								
							}
	                            return;
						}
						// On the last treatment day, the study counts as ended only if that final
						// package is already completed; otherwise the range check below yields
						// TreatmentOnGoing.
						if (currentDate == Factory.SynchroniseSurveyPackageEvents.SurveyPackageEvents(AppSettings.GetInstance().SubjectId)
							.First(sp => sp.LDOT_SETFINISHED_EAID == EventActionsPersuade.TreatmentEventActionIds.Last().Key).STARTDATE.Date)
						{
							if (Factory.SynchroniseSurveyPackageEvents.SurveyPackageEvents(AppSettings.GetInstance().SubjectId)
								.First(sp => sp.LDOT_SETFINISHED_EAID == EventActionsPersuade.TreatmentEventActionIds.Last().Key).COMPLETED_SURVEYEVENT != 0)
							{
								CurrentStatus = Status.StudyEnded;
								return;
							}
						}

						if (currentDate >= Factory.SynchroniseSurveyPackageEvents.SurveyPackageEvents(AppSettings.GetInstance().SubjectId)
							.First(sp => sp.LDOT_SETFINISHED_EAID == EventActionsPersuade.TreatmentEventActionIds.First().Key).STARTDATE.Date)
						{
							// The window runs from the first treatment key's start date to the
							// latest event carrying the last treatment key, both days inclusive.
							if (currentDate <= Factory.SynchroniseSurveyPackageEvents.SurveyPackageEvents(AppSettings.GetInstance().SubjectId)
								.Last(sp => sp.LDOT_SETFINISHED_EAID == EventActionsPersuade.TreatmentEventActionIds.Last().Key).STARTDATE.Date)
							{
								CurrentStatus = Status.TreatmentOnGoing;
								SetCurrentEventActionId(currentDate);
								return;
							}
						}

						// Outside the window, a date after the last treatment start means the
						// study has ended, and a date before the first treatment start means
						// treatment has not begun.
						if (currentDate > Factory.SynchroniseSurveyPackageEvents.SurveyPackageEvents(AppSettings.GetInstance().SubjectId)
							.First(sp => sp.LDOT_SETFINISHED_EAID == EventActionsPersuade.TreatmentEventActionIds.Last().Key).STARTDATE.Date)
						{
							CurrentStatus = Status.StudyEnded;
						}
						else
						{
							CurrentStatus = Status.TreatmentNotStartedYet;	
						}

						break;
				}
		}

	    private void CheckFormula()
	    {
		    var subjectId = AppSettings.GetInstance().SubjectId;

		    // The dictionary only supplies both outcome event action ids to the IN clause, so the
		    // registry is searched for either outcome.
		    var eventActionIdsToCheck = new Dictionary<int, int>
		    {
			    {EventActionsPersuade.PossibleInclusionEventActionId, EventActionsPersuade.PossibleInclusionRejectedEventActionId}
		    };
		    var sql = "select STUDY_EVENT_ACTION_ID from SUBJECT_EVENT_ACTION_REGISTRY where SUBJECT_ID = " + subjectId + " AND STUDY_EVENT_ACTION_ID IN (" + SurveyEngine.Database.Synchronization.CreateInStatement(eventActionIdsToCheck) + ")";
		    List<string> alreadyExistingEamIds;
		    var result = new ZalletroDatabase().RetrieveKeys(sql, Constants.ConnectionNameLdot, out alreadyExistingEamIds);
		    // A failed query or an already registered outcome stops here, so an outcome is
		    // registered at most once per subject registry.
		    if (!result) return;
		    if (alreadyExistingEamIds != null && alreadyExistingEamIds.Any())
			    return;

		    if (DateTime.Now.Date >= Factory.SynchroniseSurveyPackageEvents.SurveyPackageEvents(AppSettings.GetInstance().SubjectId)
			    .First(sp => sp.LDOT_SETFINISHED_EAID == EventActionsPersuade.ScreeningEventActionIds.Last().Key).STARTDATE.Date)
		    {
			    if (Factory.SynchroniseSurveyPackageEvents.SurveyPackageEvents(AppSettings.GetInstance().SubjectId)
					.First(sp => sp.LDOT_SETFINISHED_EAID == EventActionsPersuade.ScreeningEventActionIds.Last().Key).COMPLETED_SURVEYEVENT != 0)
			    {
				    // The outcome is only computed once screening has reached its last day and the
				    // last screening package has been completed.
				    if (CurrentStatus == Status.SurveyOngoing || CurrentStatus == Status.WaitingForInclusion)
				    {
					    Dictionary<int, int> surveyEventActionIds;
					    // The TreatmentOnGoing case cannot be reached under the enclosing
					    // condition. SurveyOngoing falls to the default, an empty dictionary,
					    // which matches no packages.
					    switch (CurrentStatus)
					    {
						    case Status.WaitingForInclusion:
							    surveyEventActionIds = EventActionsPersuade.ScreeningEventActionIds;
							    break;
						    case Status.TreatmentOnGoing:
							    surveyEventActionIds = EventActionsPersuade.TreatmentEventActionIds;
							    break;
						    default:
							    surveyEventActionIds = new Dictionary<int, int>();
							    break;
					    }

					    var totalSurveyPackagesTakenTooLate =
						    Factory.SynchroniseSurveyPackageEvents.SurveyPackageEvents(AppSettings.GetInstance().SubjectId)
							    .Where(sp => surveyEventActionIds.Any(ea => ea.Key == sp.LDOT_SETFINISHED_EAID))
							    .Count(sp => sp.COMPLETED_SURVEYEVENT == (int)CompletedSurveyEventType.TakenTooLate);

					    // More than 6 screening packages taken too late rejects the subject,
					    // before any scores are computed.
					    if (totalSurveyPackagesTakenTooLate > 6)
					    {
						    new ZalletroDatabase().SetEventAction(AppSettings.GetInstance().SubjectId,
							    EventActionsPersuade.PossibleInclusionRejectedEventActionId);
						    return;
					    }

					    var totalSurveyPackagesComplete =
						    Factory.SynchroniseSurveyPackageEvents.SurveyPackageEvents(AppSettings.GetInstance().SubjectId)
							    .Where(sp => surveyEventActionIds.Any(ea => ea.Key == sp.LDOT_SETFINISHED_EAID))
							    .Count(sp => sp.COMPLETED_SURVEYEVENT == 1);

					    // Unlike the counts above, this set is not filtered by event action, so
					    // any completed package's answer to question 204 counts towards the total.
					    var legalPersuadeSurveyPackages =
						    Factory.SynchroniseSurveyPackageEvents.SurveyPackageEvents(AppSettings.GetInstance().SubjectId)
							    .Where(sp => sp.COMPLETED_SURVEYEVENT == 1);

					    var questionValues =
						    QUESTION_VALUES.GetItems().Where(a => a.QUESTION_ID == 204).ToList();
					    var totalZalletro = 0;
					    foreach (var legalPackageEvent in legalPersuadeSurveyPackages)
					    {
						    // The answer's SURVEY_ID is compared with the package's
						    // SURVEY_PACKAGE_ID, as are the package and event ids; packages
						    // without a stored answer add nothing.
						    if (questionValues.Any(a => a.SURVEY_ID == legalPackageEvent.SURVEY_PACKAGE_ID &&
						                                a.SURVEY_PACKAGE_ID == legalPackageEvent.SURVEY_PACKAGE_ID &&
						                                a.SURVEY_PACKAGE_EVENT_ID == legalPackageEvent.SURVEY_PACKAGE_EVENT_ID &&
						                                a.QUESTION_ID == 204))
						    {
							    var questionValue = questionValues.First(a => a.SURVEY_ID == legalPackageEvent.SURVEY_PACKAGE_ID &&
						                                                      a.SURVEY_PACKAGE_ID == legalPackageEvent.SURVEY_PACKAGE_ID &&
						                                                      a.SURVEY_PACKAGE_EVENT_ID == legalPackageEvent.SURVEY_PACKAGE_EVENT_ID &&
						                                                      a.QUESTION_ID == 204).QUESTION_VALUE;

							    totalZalletro += Convert.ToInt32(questionValue);
						    }
					    }

					    // The criterion is the summed answers divided by the number of completed
					    // screening packages. For example, 35 over 10 gives 3.5, which is above 3,
					    // so PossibleInclusion is registered; 30 over 10 gives exactly 3, so
					    // PossibleInclusionRejected is registered.
					    var criterium = (double) totalZalletro/totalSurveyPackagesComplete;
					    new ZalletroDatabase().SetEventAction(AppSettings.GetInstance().SubjectId, criterium > 3
						    ? EventActionsPersuade.PossibleInclusionEventActionId
						    : EventActionsPersuade.PossibleInclusionRejectedEventActionId);
				    }
			    }
		    }
	    }

		private void SetCurrentEventActionId(DateTime currentDate)
        {
			// The current package is the first uncompleted one that starts today and has a nonzero
			// finish event action; when there is none, the id is set to 0.
			var currentEvent = Factory.SynchroniseSurveyPackageEvents.SurveyPackageEvents(AppSettings.GetInstance().SubjectId)
				.FirstOrDefault(sp => sp.LDOT_SETFINISHED_EAID != 0 && sp.STARTDATE.Date == currentDate && sp.COMPLETED_SURVEYEVENT == 0);
			CurrentSurveyPackageEventId = currentEvent == null ? 0 : currentEvent.SURVEY_PACKAGE_EVENT_ID;
        }


    }
}
