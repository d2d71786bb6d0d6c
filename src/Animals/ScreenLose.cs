namespace Animals
{
    /// <summary>
    /// Plays the lose sound each time it is shown, as ScreenVictory plays the win sound.
    /// </summary>
    public class ScreenLose : Screen
    {
        public void OnEnable()
        {
            MainController.instance
                .GetController<SoundController>()
                .PlayMonoSoundForGUI(SoundController.gameSoundType.lose);
        }
    }
}
