/// <summary>
/// Request command that carries a UI tutorial name, set by its constructor.
/// </summary>
public class CompleteUITutorialCommand : RequestCommand
{
    public string uiTutorialName;
    
    public CompleteUITutorialCommand(string uiTutorialName)
    {
        this.uiTutorialName = uiTutorialName;
    }
}
