// ZennoVik framework: device helpers for IMGUI on the 2048x1536 screen.
using UnityEngine;

namespace ZennoVik
{
    public static class DeviceUtil
    {
        /// <summary>Screen corner, edge centre or centre that becomes the GUI origin.</summary>
        public enum GUIPosition { TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight }

        public const float SCREEN_WIDTH = 2048f;
        public const float SCREEN_HEIGHT = 1536f;

        /// <summary>
        /// A GUI matrix that moves the origin to the given point of the screen (GUI y grows
        /// downward, so BottomLeft content is drawn at negative y). The screen has the design
        /// size, so the scale is 1.
        /// </summary>
        public static Matrix4x4 GenerateGUIMatrix(GUIPosition position)
        {
            int column = (int)position % 3;
            int row = (int)position / 3;
            Vector3 origin = new Vector3(column * SCREEN_WIDTH / 2f, row * SCREEN_HEIGHT / 2f, 0f);
            return Matrix4x4.TRS(origin, Quaternion.identity, Vector3.one);
        }
    }
}
