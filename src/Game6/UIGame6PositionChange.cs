using UnityEngine;

namespace Game6
{
    /// <summary>Which screen layout the table uses; a change turns the screen to fit it.</summary>
    public class UIGame6PositionChange : LMMonoSingleton<UIGame6PositionChange>
    {
        public enum enPositionType
        {
            VerticalScreen,
            HorizontalScreen
        }

        public enPositionType CurPositionType { get; private set; } = enPositionType.HorizontalScreen;

        public void UIPositionChange(enPositionType type)
        {
            CurPositionType = type;
            Screen.orientation = type == enPositionType.VerticalScreen ? ScreenOrientation.Portrait : ScreenOrientation.LandscapeLeft;
        }
    }
}
