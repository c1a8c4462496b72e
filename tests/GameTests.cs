/*
 * Plays the example game through Game.Start and Game.Run, as a player's commands would, and checks
 * the status lines, the singletons' fields and the lines written to the console. The constructor
 * sends Console output to a fresh StringWriter before Game.Start, so Count tallies the audio and
 * log lines of one test only. Engine, Time, Input and the singletons are static and shared by
 * every test, so the assembly turns off parallel tests. PlayRound steers a round to a win or a
 * loss by setting the laugh and choosing which Points to press.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game through the example's own scenes and frames, and plays it by its commands.
public class GameTests
{
    /// <summary>
    /// Each Point twice, the largest laugh first, with the same numbers MainScene wires to the
    /// buttons.
    /// </summary>
    static readonly (string name, float laugh)[] presses =
        { ("Pies", 15), ("Pies", 15), ("Axilas", 12), ("Axilas", 12), ("Panza", 10), ("Panza", 10), ("Cuello", 8), ("Cuello", 8) };
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        Console.SetOut(output);
        Game.Start();
    }

    static string Play(params string[] commands)
    {
        string status = null;
        foreach (string command in commands) status = Game.Run(command);
        return status;
    }

    /// <summary>
    /// Splitting on the text gives one piece more than its occurrences: "a, b, c" split on ", "
    /// makes 3 pieces, so 2.
    /// </summary>
    int Count(string text) => output.ToString().Split(text).Length - 1;

    static Transform Zone => UIManager.i.succesArea.transform;
    /// <summary>
    /// The timer text reads like "12s"; anything else makes int.Parse throw.
    /// </summary>
    static int SecondsLeft => int.Parse(UIManager.i.TMPTiempoRestante.text.TrimEnd('s'));
    static float Estado => GameObject.Find("Chica").GetComponent<Animator>().GetFloat("Estado");

    // In the last second of the round, from a calm girl, presses Points to lay the marker in the zone's middle (or,
    // to lose, clear of the zone), then lets the time run out.
    static void PlayRound(bool win)
    {
        while (!Zone.gameObject.activeSelf || SecondsLeft > 1) Play("wait 0.1");
        GameManager.i.laughBar.laugh = 0;
        float centre = Zone.localPosition.x, half = 10 * Zone.localScale.x;
        // To win, the zone's centre; to lose, -250 when the zone's left edge lies right of -240,
        // else 60 past its right edge: centre -200 at scale 10 gives half 100 and left edge -300,
        // so x = -200 + 100 + 60 = -40.
        float x = win ? centre : centre - half > -240 ? -250 : centre + half + 60;
        foreach ((string name, float laugh) in presses)
        {
            // Presses a Point only if -250 + 5 × the summed laugh stays within 20 past x; from 0
            // with x = -200, both Pies (-175) are skipped, the first Axilas (-190) is pressed, and
            // no later press fits.
            if (-250 + 5 * (GameManager.i.laughBar.laugh + laugh) <= x + 20) Play("press " + name);
        }
        while (Zone.gameObject.activeSelf && GameManager.i.timer.isActive) Play("wait 0.03");
    }

    [Fact]
    public void TitleClickShowsLoadingThenTutorialThenTheGame()
    {
        // Two clicks and 27 frames leave the loading panel up with Confirmacion played once; the
        // Tutorial panel joins it within 0.2 s more.
        Assert.StartsWith("[MainMenu] Cargando |", Play("click", "click", "wait 0.9"));
        Assert.Equal(1, Count("[audio] play Confirmacion"));
        Assert.StartsWith("[MainMenu] Cargando Tutorial |", Play("wait 0.2"));
        Assert.StartsWith("[MainScene]", Play("wait 4"));
        Assert.Equal(1, Count("[audio] play 24124loop"));
    }

    [Fact]
    public void MainMenuJugarLoadsTheGameAndSalirQuits()
    {
        Assert.StartsWith("[MainScene]", Play("press Jugar"));
        Game.Start();
        Play("press Salir");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void PointsRaiseTheLaughAndWearOutAfterTwoClicks()
    {
        Play("click", "wait 9");
        Assert.Contains("Pies(x)", Play("press Pies", "press Pies"));
        float laugh = GameManager.i.laughBar.laugh;
        Play("press Pies", "press Panza", "wait 2");
        // Only Panza counts, 10, since Pies is worn out; the decay term, 2 per second, covers the
        // 2 s wait plus the one frame each press command runs.
        Assert.Equal(laugh + 10 - 2 * (2 + 2 * Engine.FrameTime), GameManager.i.laughBar.laugh, 0.01);
        Assert.Equal(3, Count("[audio] play TicklesClick"));
        Assert.Equal(2, Estado);
    }

    [Fact]
    public void LaughStaysWithinItsBoundsAndShowsOneOfFourFaces()
    {
        Play("click", "wait 9");
        LaughBar bar = GameManager.i.laughBar;
        bar.laugh = 95;
        bar.IncreaseLaugh(15);
        Assert.Equal(100, bar.laugh);
        bar.laugh = 1;
        Play("wait 1");
        Assert.Equal(0, bar.laugh);
        // Each level is set one frame's worth above its value before a single frame runs, as 0.03
        // s rounds to one frame.
        foreach ((float laugh, float face) in new[] { (15f, 1f), (16f, 2f), (51f, 3f), (76f, 4f) })
        {
            bar.laugh = laugh + Engine.FrameTime;
            Play("wait 0.03");
            Assert.Equal(face, Estado);
        }
    }

    [Fact]
    public void MarkerInTheZoneWinsRoundsAndTheGameGetsHarder()
    {
        // At 5.1 s the round reads 1, but the zone is still hidden and the marker rests at -250.
        Assert.Contains("Ronda 1 Dificultad 1 risa=0 marca=-250 zona=- ", Play("click", "wait 5.1"));
        Play("wait 3.1");
        Assert.InRange(SecondsLeft, 10, 12);
        PlayRound(true);
        Assert.Equal("Ronda 2", UIManager.i.TMPPuntos.text);
        Play("wait 3.1");
        Assert.Equal("Dificultad 2", UIManager.i.TMPDificultad.text);
        Assert.Equal(4.69777f, Zone.localScale.x);
        Assert.InRange(SecondsLeft, 7, 9);
        PlayRound(true);
        PlayRound(true);
        Assert.Equal("Ronda 4", UIManager.i.TMPPuntos.text);
        Play("wait 3.1");
        Assert.Equal("Dificultad 3", UIManager.i.TMPDificultad.text);
        Assert.InRange(SecondsLeft, 3, 5);
    }

    [Fact]
    public void LosingFreezesTheGameShowsThePanelAndReiniciarResets()
    {
        Play("click", "wait 6");
        PlayRound(true);
        GameManager.i.laughBar.laugh = 0;
        PlayRound(false);
        // Losing pauses the music loop, then plays three sounds before the Perdiste log, in this
        // order.
        Assert.Contains("[audio] pause 24124loop\n[audio] play Globo\n[audio] play Niños\n[audio] play Confeti\nPerdiste",
            output.ToString().Replace("\r", ""));
        string frozen = Play("wait 0.5");
        Assert.Contains("estado=5", frozen);
        // Once lost, the status no longer changes with time.
        Assert.Equal(frozen, Play("wait 2"));
        // Right after losing the lose panel is not up, so its button is not found; half a second
        // later it is.
        Assert.Equal("no button Reiniciar", Play("press Reiniciar"));
        Assert.StartsWith("[MainScene] Perder |", Play("wait 0.5"));
        // The two spaces before | mean no panel is showing; round, difficulty, laugh, face and
        // buttons are back to their start.
        Assert.Matches(@"^\[MainScene\]  \| 1[0-2]s Ronda 0 Dificultad 1 risa=0 .* estado=1 Cuello Panza Axilas Pies ", Play("press Reiniciar"));
        Assert.Equal(10, Zone.localScale.x);
    }

    [Fact]
    public void SalirOnTheLosePanelQuits()
    {
        Play("click", "wait 6");
        PlayRound(false);
        Play("wait 3", "press Salir");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void EscapePausesAndResumesTheRound()
    {
        Play("click", "wait 9", "press Pies");
        string paused = Play("esc");
        Assert.Matches(@"Pausa \|.* timeScale=0$", paused);
        // At timeScale 0 frames change nothing, so the status 5 s later is the same.
        Assert.Equal(paused, Play("wait 5"));
        string resumed = Play("esc");
        Assert.Matches(@"\]  \|.* timeScale=1$", resumed);
        Assert.NotEqual(resumed, Play("wait 1"));
    }

    [Fact]
    public void PauseButtonsRestartTheLevelAndGoToTheMainMenu()
    {
        Play("click", "wait 9");
        // The pause panel is hidden until Escape, so its MainMenu button is not found.
        Assert.Equal("no button MainMenu", Play("press MainMenu"));
        Assert.Matches(@"^\[MainScene\].* timeScale=1$", Play("esc", "press RestartLevel"));
        // After restarting, exactly one active object of each singleton type remains.
        Assert.Single(UnityEngine.Object.FindObjectsOfType<GameManager>());
        Assert.Single(UnityEngine.Object.FindObjectsOfType<UIManager>());
        Assert.Single(UnityEngine.Object.FindObjectsOfType<AudioManager>());
        Assert.StartsWith("[MainMenu]", Play("esc", "press MainMenu", "wait 0.1"));
        // Once for the first menu and once on the return to it.
        Assert.Equal(2, Count("[audio] play 26124Loop"));
    }

    [Fact]
    public void UnavailablePauseMenuIgnoresEscape()
    {
        Play("click", "wait 9");
        PauseMenu menu = UnityEngine.Object.FindObjectsOfType<PauseMenu>().Single();
        menu.RevertPauseAvailability();
        Assert.DoesNotContain("Pausa", Play("esc"));
        Assert.Equal(1, Count("yes!"));
        menu.IsPauseMenuAvailable(true);
        Assert.Contains("Pausa |", Play("esc"));
    }

    [Fact]
    public void AudioManagerLoadsThePlaceholdersAndPlaysByName()
    {
        AudioManager audio = AudioManager.i;
        audio.CargarAudios();
        Assert.Equal(8, audio.sonidos.Count);
        Play("click", "wait 6");
        Assert.Same(audio, AudioManager.i);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<AudioManager>());
        Assert.Equal(1, Count("[audio] play StageChange"));
    }

    [Fact]
    public void UnknownSoundsAreWarnedAndAllSourcesPauseTogether()
    {
        AudioManager.i.ReproducirSonido("Nada");
        AudioManager.i.PausarSonido("Nada");
        Assert.Equal(2, Count("Sonido: Nada no encontrado."));
        // The single audio line comes from starting the game; neither call for an unknown name
        // played or paused anything.
        Assert.Equal(1, Count("[audio]"));
        AudioManager.i.PausarSonidosActivos(true);
        AudioManager.i.PausarSonidosActivos(false);
        // As many pause and unpause lines as the 8 sounds loaded.
        Assert.Equal(8, Count("[audio] pause "));
        Assert.Equal(8, Count("[audio] unpause "));
    }
}
