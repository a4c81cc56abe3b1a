/// <summary> Plays the sounds of the GUIMy elements. </summary>
public interface GUIMyISoundHandler
{
    void PlayButtonClickSound();
}
