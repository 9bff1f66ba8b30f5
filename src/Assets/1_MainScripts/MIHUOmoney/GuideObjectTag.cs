/// <summary>
/// Main guide steps under which a guide target object of the sign-in board is registered.
/// </summary>
public enum GuideObjectTag
{
	// the sign-in board's close target goes with the "click the sign button" step
	Mibao_Stamina_CloseSign = (int)GuideDataManager.MainGuideStep.ClickSignButton,
}
