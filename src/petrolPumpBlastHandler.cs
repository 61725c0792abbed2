/// <summary>
/// Runs the intro cut scene of its level.
/// </summary>
public class petrolPumpBlastHandler : CutSceneHandler<petrolPumpBlastHandler> { }
