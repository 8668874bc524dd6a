/*
 * Holds constant ids for one custom controller: its source id 0, its name and its type Guid, plus
 * element ids for four axes and four buttons. The axes take ids 0 to 3 and the buttons continue at
 * 4 to 7, so every element id in the controller is distinct.
 */
namespace RewiredConsts {
    public static partial class CustomController {
        // Custom Controller: CustomController0
        public static partial class CustomController0 {
            public const int sourceId = 0;
            public const string name = "CustomController0";
            public static readonly System.Guid typeGuid = new System.Guid("4422f0fa-6143-4907-85c4-c2912498d286");
            // Custom Axes
            public static partial class Axis {
                public const int Horizontal = 0;
                public const int Vertical = 1;
                public const int Tilt_Horizontal = 2;
                public const int Tilt_Vertical = 3;
            }
            // Custom Buttons
            public static partial class Button {
                public const int Top_Row_1 = 4;
                public const int Top_Row_2 = 5;
                public const int Bottom_Row_1 = 6;
                public const int Bottom_Row_2 = 7;
            }
        }
    }
}
