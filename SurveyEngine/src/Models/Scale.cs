/*
 * A scale point holds a numeric value, display label and ranking, identified by ScaleId.
 */
using SurveyEngine.Models.Questions;

namespace SurveyEngine.Models
{
    public class Scale
    {
        public int ScaleId { get; set; }

        public int value { get; set; }

        public string Label { get; set; }
        public int Ranking { get; set; }
    }
}
