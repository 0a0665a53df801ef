namespace SurveyEngine.Models.Questions
{
    //Choosing to work with enum versus enum class as we don't want to walk away from switch statements
    public enum ControlType
    {
        VPSS = 0,
        StomachAche = 1,
        Label = 2,
        Image = 3,
        TextBox = 4,
        RadioButtonList = 5,
        RadioButtonListVertical = 6,
        CheckBox = 7,
        CheckBoxList = 8,
        LinkButtonCheckBox = 9,
        LabelButton = 10,
        LabelValue = 11,
        List = 12,
        Sum = 13,
        TimeStamp = 14,
        ClickableSlider = 15,
        Table = 16,
        Survey = 17,
        BristolChart = 18,
        PageButton = 19,
        Group = 20,
        DropDownBox = 21,
        Date = 22
    }
}
