public enum eSound
{   
	None = 0,
	GuiButton = 1,
    GuiButtonFormward = 2,
    GuiButtonBack = 3,
    GuiButtonAction = 4,
	MainButtonSelect = 5,
	MainMenuClose = 6,
	MainMenuOpen = 7,
	Select = 8,
	SlideMenuClose = 9,
	SlideMenuOpen = 10,
    Type1 = 11,
    Type2 = 12,
    Type3 = 13,
    Type4 = 14,

    Max = 15
};
