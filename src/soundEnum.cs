namespace SomniumConfig
{
    /// <summary>
    /// Each name is also the file name, so click plays sounds\click.wav.
    /// </summary>
    public enum soundEnum
    {
        click,
        page,
        launch
    }
}
