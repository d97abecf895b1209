/*
 * Drives the game through its Program harness. A shared fixture loads the scene once, captures the
 * screen text during and after the opening fade, and collects everything printed to the console.
 * Each test either presses buttons and clicks cells through text commands followed by a second of
 * frames, or lays out a board by hand with counters and a cursor. It then checks counters, cursor
 * position, facing and printed sounds. Two tests run the program as a separate dotnet process in a
 * temp folder to check the stored level and quitting.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Xunit;

// The cells fill a static table once per process, so the scene is loaded once for all tests.
public class GameFixture
{
    public readonly Transform itsScene;
    public readonly StringWriter itsOutput=new StringWriter();
    public readonly string itsFadingScreen, itsOpenScreen;
    public GameFixture()
    {
        Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().FullName); //no stored level
        System.Console.SetOut(itsOutput);
        itsScene=Scene.Load();
        // Screens are captured at frame 15, partway through the fade, and at frame 60, after it,
        // for the launch test to check.
        Program.RunFrames(15);
        itsFadingScreen=Program.Screen(itsScene);
        Program.RunFrames(45);
        itsOpenScreen=Program.Screen(itsScene);
    }
}

/// <summary>
/// xUnit builds one GameFixture for all tests in this class, so the scene, cells and output writer
/// are shared and each test starts from whatever state the last one left; tests that need a known
/// board lay it out with Board.
/// </summary>
public class GameTests : IClassFixture<GameFixture>
{
    readonly GameFixture itsGame;
    readonly CellCursorController itsCursor;
    readonly Transform itsCanvas;

    public GameTests(GameFixture theGame)
    {
        itsGame=theGame;
        // Clearing the shared buffer makes Play's return value cover only the current test.
        itsGame.itsOutput.GetStringBuilder().Clear();
        itsCursor=itsGame.itsScene.Find("Field").Find("CellCursor").GetComponent<CellCursorController>();
        itsCanvas=itsGame.itsScene.Find("Canvas");
    }
    // A command, then a second of frames; gives what was printed since the test began.
    string Play(string theLine)
    {
        Program.Command(itsGame.itsScene,theLine);
        Program.RunFrames(60);
        return itsGame.itsOutput.ToString();
    }
    string Click(int theCell)
    {
        // Cells are numbered row by row on a 7-wide board, so cell 30 is sent as "click 2 4",
        // column then row.
        return Play("click "+theCell%7+" "+theCell/7);
    }
    static int[] Counters()
    {
        // Reads all 49 cell counters in id order.
        return Enumerable.Range(0,49).Select(i => GameCellController.GetCell(i).RefNumber()).ToArray();
    }
    int Facing()
    {
        // Rounds the cursor's rotation to a count of quarter turns; doubled, it indexes the eight
        // neighbor directions passed to GetPartNeighbor.
        return Mathf.RoundToInt(-itsCursor.transform.localEulerAngles.z/90)%4;
    }
    GameCellController Ahead()
    {
        return GameCellController.GetCell(itsCursor.RefPosition()).GetPartNeighbor(Facing()*2,false)[1];
    }
    static bool Armed(GameCellController theCell)
    {
        // A missing neighbor converts to false through Unity's object-to-bool conversion, so a
        // position off the board counts as not armed.
        return theCell && theCell.GetComponent<MouseClickReceiver>().RefTargetType()!=2;
    }
    // A board by hand: counters, the cursor, then the cells ahead armed.
    void Board(int thePosition, int theDirection, params (int theCell, int theNumber)[] theNumbers)
    {
        GameCellController.Reset();
        foreach ((int theCell, int theNumber) in theNumbers) GameCellController.GetCell(theCell).SetNumber(theNumber);
        itsCursor.StartCursor(thePosition,theDirection);
        // ForwardPre runs after the cursor is placed so the cells ahead are armed for the next
        // click.
        itsCursor.ForwardPre();
    }
    // The example as a process in theFolder; its input stays open unless theClose.
    static string RunExample(string theFolder, string theInput, bool theClose)
    {
        ProcessStartInfo theStart=new ProcessStartInfo("dotnet",typeof(Program).Assembly.Location)
            { WorkingDirectory=theFolder, RedirectStandardInput=true, RedirectStandardOutput=true };
        using Process theProcess=Process.Start(theStart);
        // Reading the output starts before any input is written, so a full output pipe cannot
        // stall the child while the test waits on it.
        Task<string> theOutput=theProcess.StandardOutput.ReadToEndAsync();
        theProcess.StandardInput.Write(theInput);
        theProcess.StandardInput.Flush();
        if (theClose) theProcess.StandardInput.Close();
        // A process still running after 30 seconds is killed and the test fails.
        bool theEnded=theProcess.WaitForExit(30000);
        if (!theEnded) theProcess.Kill();
        Assert.True(theEnded);
        return theOutput.Result;
    }

    [Fact]
    public void LaunchOpensTheControlsAfterTheFade()
    {
        Assert.Contains("QuitButton off HelpButton off StartButton off", itsGame.itsFadingScreen);
        // At frame 15 the fader is partway, between 0.3 and 0.7, and the controls are still off.
        Assert.Matches("fader: 0\\.[3-7]", itsGame.itsFadingScreen);
        Assert.Contains("QuitButton on HelpButton on StartButton on RetryButton off LevelButton on AudioButton on WinSizeButton on", itsGame.itsOpenScreen);
        Assert.Contains("fader: 0.00", itsGame.itsOpenScreen);
        Button theStart=itsCanvas.Find("StartButton").GetComponent<Button>();
        Assert.Same(GameSpriteProvider.GetButton()[8],theStart.GetComponent<Image>().sprite);
        Assert.Same(GameSpriteProvider.GetButton()[11],theStart.spriteState.disabledSprite);
    }

    [Fact]
    public void StartBuildsAPuzzleAtTheLevel()
    {
        Play("press StartButton");
        int theLevel=int.Parse(itsCanvas.Find("LevelText").GetComponent<TextMeshProUGUI>().text);
        Assert.DoesNotContain("cursor: hidden",Program.Screen(itsGame.itsScene));
        Assert.True(2<=GameCellController.GetCell(itsCursor.RefPosition()).RefNumber());
        Assert.True(Armed(Ahead()));
        Assert.All(Counters(),theCount => Assert.InRange(theCount,0,theLevel+1));
    }

    [Fact]
    public void ClickStraightAheadMovesTheCursor()
    {
        Play("press StartButton");
        int thePosition=itsCursor.RefPosition();
        int theAhead=Ahead().RefId();
        int[] theBefore=Counters();
        Assert.Contains("sound: Move",Click(theAhead));
        Assert.Equal(theAhead,itsCursor.RefPosition());
        // A straight move takes 2 from the cell left and adds 1 to the cell entered; for example,
        // counters 3 and 0 become 1 and 1.
        Assert.Equal(theBefore[thePosition]-2,GameCellController.GetCell(thePosition).RefNumber());
        Assert.Equal(theBefore[theAhead]+1,GameCellController.GetCell(theAhead).RefNumber());
    }

    [Fact]
    public void DiagonalClickTurnsAndTakesFromTheStraightCell()
    {
        // Cell 24 is row 3 column 3 and 31 is straight ahead of it. Clicking the diagonal 30 moves
        // there facing 3: 24 loses 2, the straight cell 31 loses 1 and 30 gains 1, giving 0, 0, 2.
        Board(24,0,(24,2),(31,1),(30,1));
        Click(30);
        Assert.Equal((30,3),(itsCursor.RefPosition(),Facing()));
        Assert.Equal(new[]{0,0,2},new[]{24,31,30}.Select(i => GameCellController.GetCell(i).RefNumber()));
        // The other diagonal, 32, ends facing 1.
        Board(24,0,(24,2),(31,1),(32,1));
        Click(32);
        Assert.Equal((32,1),(itsCursor.RefPosition(),Facing()));
    }

    [Fact]
    public void ClickOffTheArmedCellsOrBehindTheGuardDoesNothing()
    {
        Board(24,0,(24,2),(31,1),(17,1));
        int[] theBefore=Counters();
        // Cell 17 lies directly behind the cursor, so clicking it is ignored.
        Assert.DoesNotContain("sound",Click(17));
        GameObject theGuard=itsGame.itsScene.Find("GuardPanel").gameObject;
        // With the guard panel active, even the armed straight cell 31 is ignored.
        theGuard.SetActive(true);
        Assert.DoesNotContain("sound",Click(31));
        theGuard.SetActive(false);
        Assert.Equal(theBefore,Counters());
        Assert.Equal(24,itsCursor.RefPosition());
    }

    [Fact]
    public void RoundEndsWithClearOrDeadendAndRetryOn()
    {
        Button theRetry=itsCanvas.Find("RetryButton").GetComponent<Button>();
        // Retry is switched off first, so finding it on can only come from the round's end.
        theRetry.interactable=false;
        Board(24,0,(24,2),(31,1));
        Assert.Contains("sound: Clear",Click(31));
        Assert.True(theRetry.interactable);
        // An extra counter of 1 on cell 10 makes the same move end in Deadend instead of Clear.
        Board(24,0,(24,2),(31,1),(10,1));
        Assert.Contains("sound: Deadend",Click(31));
    }

    [Fact]
    public void RetryGivesBackTheStartedPuzzle()
    {
        Play("press StartButton");
        int[] theStart=Counters();
        (int, int) theCursor=(itsCursor.RefPosition(),Facing());
        // Moves straight ahead while possible, at most 49 times, to change the board before
        // retrying.
        for (int i=0 ; i<49 && Armed(Ahead()) ; i++) Click(Ahead().RefId());
        Play("press RetryButton");
        Assert.Equal(theStart,Counters());
        Assert.Equal(theCursor,(itsCursor.RefPosition(),Facing()));
    }

    [Fact]
    public void BackwardThenTheClickBackRestoresTheBoard()
    {
        Play("press StartButton");
        for (int i=0 ; i<10 ; i++)
        {
            int[] theBefore=Counters();
            (int, int) theCursor=(itsCursor.RefPosition(),Facing());
            // Backward returns false when no step back is possible, which ends the loop;
            // ForwardPre rearms the cells so the click back to the former position is accepted.
            if (!itsCursor.Backward(8)) break;
            itsCursor.ForwardPre();
            Click(theCursor.Item1);
            Assert.Equal(theBefore,Counters());
            Assert.Equal(theCursor,(itsCursor.RefPosition(),Facing()));
        }
    }

    [Fact]
    public void BackwardNeverEndsWithTheEdgeBehind()
    {
        for (int theTrial=0 ; theTrial<20 ; theTrial++)
        {
            // Random.Range with ints excludes the upper bound, so rows and columns run from 1 to 5
            // and the start is never on the edge.
            int thePosition=UnityEngine.Random.Range(1,6)*7+UnityEngine.Random.Range(1,6);
            Board(thePosition,UnityEngine.Random.Range(0,4),(thePosition,2));
            for (int i=0 ; i<30 && itsCursor.Backward(8) ; i++)
                Assert.NotNull(GameCellController.GetCell(itsCursor.RefPosition()).GetPartNeighbor((Facing()*2+4)%8,false)[1]);
        }
    }

    [Fact]
    public void LevelSliderIsRoundedShownAndStored()
    {
        Play("level 2.6");
        Assert.Equal("3",itsCanvas.Find("LevelText").GetComponent<TextMeshProUGUI>().text);
        // The rounded level is stored under this key as well as shown.
        Assert.Equal(3,PlayerPrefs.GetInt("UserPregs_GameLevel",0));
        string theFolder=Directory.CreateTempSubdirectory().FullName;
        // A second process in the same folder, given no input, must begin by printing the level
        // the first one stored.
        RunExample(theFolder,"level 2.6\n",true);
        Assert.StartsWith("level 3",RunExample(theFolder,"",true));
    }

    [Fact]
    public void QuitLocksEverythingDarkensAndEnds()
    {
        // Input is left open, so the process has to end through the quit button rather than at end
        // of input.
        string theOutput=RunExample(Directory.CreateTempSubdirectory().FullName,"press QuitButton\n",false);
        // Only the last screen, from its final "level" on, is checked.
        string theLast=theOutput.Substring(theOutput.TrimEnd().LastIndexOf("level"));
        Assert.Contains("(slider off)",theLast);
        Assert.Contains("QuitButton off HelpButton off StartButton off RetryButton off LevelButton off AudioButton off WinSizeButton off",theLast);
        Assert.Contains("fader: 1.00",theLast);
    }
}
