/*
 * Exercises the QandA quiz window through its own controls by writing .questions files to a fresh
 * temporary folder, making it current, opening the form there, and then setting the set list,
 * clicking buttons, ticking boxes and reading back texts, positions, colours and message box
 * texts. xUnit builds a new instance for each test, so each test gets its own message box timer,
 * form and folder, and Dispose undoes them. Helpers find controls by caption or type and throw
 * when the match is not unique. Question builds one question block in the section layout the form
 * parses.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// Drives the QandA form through its own controls. The form reads the current folder, which is
// shared by the whole process, so the tests of this class run one after another.
public class QandATests : IDisposable
{
    /// <summary>
    /// The output folder, which holds the General Knowledge set. Dispose makes it current again so
    /// a later test never starts in a deleted folder.
    /// </summary>
    private static readonly string shippedSets = AppDomain.CurrentDomain.BaseDirectory;
    private QandA form;
    /// <summary>
    /// Stays null when a test calls OpenIn directly, so Dispose deletes nothing it did not create.
    /// </summary>
    private string folder;
    // Message boxes are modal: this timer closes each one that opens, keeping its text, so no
    // test hangs on one.
    private readonly Timer boxCloser = new Timer { Interval = 100 };
    private readonly List<string> messages = new List<string>();

    public QandATests()
    {
        boxCloser.Tick += (s, e) =>
        {
            // The message box is found by its internal type name, and its text is read from a
            // non-public field by reflection, so this depends on the internal names used by the
            // Windows Forms implementation.
            Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
            // No box is open on this tick, so it looks again 100 ms later.
            if (box == null)
                return;
            messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box));
            box.Close();
        };
        boxCloser.Start();
    }

    public void Dispose()
    {
        boxCloser.Dispose();
        if (form != null)
            form.Dispose();
        // The temp folder is left before it is deleted, so it is no longer the process's current
        // folder.
        Directory.SetCurrentDirectory(shippedSets);
        if (folder != null)
            Directory.Delete(folder, true);
    }

    // Creates the form as Main does, in a folder that holds the given files, and shows it.
    private void Open(params string[] nameThenText)
    {
        folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(folder);
        // Arguments come in name, text pairs: Open("a.questions", "x") writes one file, and Open()
        // writes none and opens the form in an empty folder.
        for (int i = 0; i < nameThenText.Length; i += 2)
            File.WriteAllText(Path.Combine(folder, nameThenText[i]), nameThenText[i + 1]);
        OpenIn(folder);
    }

    private void OpenIn(string dir)
    {
        Directory.SetCurrentDirectory(dir);
        form = new QandA();
        form.Show();
    }

    private T Control<T>(string text) where T : Control
    {
        // Single throws when no control, or more than one, has this caption, so a missing or
        // duplicated button fails the test here.
        return form.Controls.OfType<T>().Single(c => c.Text == text);
    }

    private void Click(string button)
    {
        Control<Button>(button).PerformClick();
    }

    private ComboBox SetList()
    {
        // Assumes the set list is the form's only combo box.
        return form.Controls.OfType<ComboBox>().Single();
    }

    // The visible answer controls, top row first.
    private List<ButtonBase> Answers()
    {
        // The "Show corrected answers?" check box is an option, not an answer, so it is left out.
        return form.Controls.OfType<ButtonBase>().Where(c => (c is RadioButton || c is CheckBox) && c.Visible && c.Text != "Show corrected answers?").OrderBy(c => c.Top).ToList();
    }

    // Runs the action and returns the texts of the message boxes that it opened.
    private string[] MessagesOf(Action action)
    {
        messages.Clear();
        action();
        return messages.ToArray();
    }

    private static string Question(string type, string text, string answers, string explanation)
    {
        // The question text is also used as its ID. Answers marked "(correct)" are the right ones,
        // one per line.
        return "##QUESTION ID\n" + text + "\n##QUESTION TYPE\n" + type + "\n##QUESTION TEXT\n" + text + "\n##ANSWERS\n" + answers + "\n##EXPLANATION TEXT\n" + explanation + "\n";
    }

    [Fact]
    public void MainOpensTheQuestionsAndAnswersWindow()
    {
        string title = null;
        // Main runs the message loop until its window closes, so this timer, started first, reads
        // and closes the window from inside that loop and stops itself to fire once.
        using (var timer = new Timer { Interval = 200 })
        {
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                // Single also fails if Main opened any other window.
                Form window = Application.OpenForms.Cast<Form>().Single();
                title = window.Text;
                window.Close();
            };
            timer.Start();

            App.Main();
        }

        Assert.Equal("Questions and Answers", title);
    }

    [Fact]
    public void ListsTheSetsOfTheCurrentFolderThatHaveASetNameHeader()
    {
        // Only Set A should be listed: blank and space-only lines after the header are skipped to
        // reach the name, b.questions lacks the header, and c.txt does not have the .questions
        // extension.
        Open("a.questions", "# a comment\n##SET NAME\n\n   \nSet A\n" + Question("t-f", "Q", "(correct)True\nFalse", "E"),
             "b.questions", "# no header\nSet B\n" + Question("t-f", "Q", "(correct)True\nFalse", "E"),
             "c.txt", "##SET NAME\nSet C\n");

        Assert.Equal(new object[] { "Set A" }, SetList().Items.Cast<object>().ToArray());
    }

    [Fact]
    public void ChoosingTheShippedSetParsesAllFiveTypes()
    {
        OpenIn(shippedSets);
        // Loading the shipped set must open no message box.
        Assert.Empty(MessagesOf(() => SetList().SelectedIndex = SetList().Items.IndexOf("General Knowledge")));

        var shown = new Dictionary<string, string>();
        // Forty draws make it very likely that all five questions appear; each value records the
        // count and kind of visible answers, such as "4 radio".
        for (int i = 0; i < 40; i++)
        {
            Click("Quiz Me!");
            List<ButtonBase> answers = Answers();
            shown[form.Controls.OfType<TextBox>().Single().Text] = answers.Count + (answers.All(a => a is CheckBox) ? " check" : answers.All(a => a is RadioButton) ? " radio" : " mixed");
        }

        Assert.Equal(new Dictionary<string, string>
        {
            { "Which planet is closest to the Sun?", "4 radio" },
            { "How many sides does a hexagon have?", "5 radio" },
            { "Which of these are prime numbers?", "4 check" },
            { "Which of these are mammals?", "5 check" },
            { "Water boils at 100 degrees Celsius at sea level.", "2 radio" },
        }, shown);
    }

    [Fact]
    public void ASetWithoutACompleteQuestionSaysSo()
    {
        // Only 4- and t-f types fill the answers they lack with "<null>", so a 5-basic question
        // with four answers is never complete.
        Open("x.questions", "##SET NAME\nBroken\n" + Question("5-basic", "Q", "a\nb\n(correct)c\nd", "E"));

        // Selecting the set is what loads it.
        Assert.Equal(new[] { "This .questions file was found, but did not contain any (valid) questions." }, MessagesOf(() => SetList().SelectedIndex = 0));
        // After a failed load, Quiz Me! gives a different message than it does with nothing
        // selected.
        Assert.Equal(new[] { "You need to select a questions set first" }, MessagesOf(() => Click("Quiz Me!")));
    }

    [Fact]
    public void QuizMeAsksAnotherQuestionWithShuffledAnswers()
    {
        var set = "##SET NAME\nFive\n";
        for (int q = 1; q <= 5; q++)
            set += Question("5-basic", "Q" + q, "(correct)a\nb\nc\nd\ne", "E");
        Open("five.questions", set);

        // No set is selected yet.
        Assert.Equal(new[] { "You must select a question set!" }, MessagesOf(() => Click("Quiz Me!")));
        SetList().SelectedIndex = 0;

        var asked = new List<string>();
        var orders = new HashSet<string>();
        for (int i = 0; i < 30; i++)
        {
            Click(i == 0 ? "Quiz Me!" : "Next >>");
            asked.Add(form.Controls.OfType<TextBox>().Single().Text);
            List<ButtonBase> answers = Answers();
            // Five answers are laid out from 90 px down in steps of 30 px.
            Assert.Equal(new[] { 90, 120, 150, 180, 210 }, answers.Select(a => a.Top).ToArray());
            orders.Add(string.Concat(answers.Select(a => a.Text)));
        }

        // The question just asked and the two before it are never drawn again.
        for (int i = 3; i < asked.Count; i++)
            Assert.Equal(4, asked.Skip(i - 3).Take(4).Distinct().Count());
        // Every question has the same answers, so a second concatenated order can only come from
        // shuffling.
        Assert.True(orders.Count > 1);
    }

    [Fact]
    public void CorrectColoursTheAnswers()
    {
        Open("multi.questions", "##SET NAME\nMulti\n" + Question("4-multi", "Which?", "(correct)right ticked\nwrong ticked\n(correct)right unticked\nwrong unticked", "E"));
        SetList().SelectedIndex = 0;
        Click("Quiz Me!");
        Control<CheckBox>("right ticked").Checked = true;
        Control<CheckBox>("wrong ticked").Checked = true;
        // The default back colour, taken before correcting, stands for an uncoloured answer.
        Color none = Control<CheckBox>("wrong unticked").BackColor;

        // Expected: ticked right is green, ticked wrong is red, unticked right is aquamarine, and
        // unticked wrong keeps its colour.
        Click("Correct?");

        Assert.Equal(Color.LawnGreen, Control<CheckBox>("right ticked").BackColor);
        Assert.Equal(Color.Red, Control<CheckBox>("wrong ticked").BackColor);
        Assert.Equal(Color.Aquamarine, Control<CheckBox>("right unticked").BackColor);
        Assert.Equal(none, Control<CheckBox>("wrong unticked").BackColor);

        // With the option off, correcting again no longer marks missed right answers but still
        // colours ticked ones.
        Control<CheckBox>("Show corrected answers?").Checked = false;
        Click("Correct?");

        Assert.Equal(none, Control<CheckBox>("right unticked").BackColor);
        Assert.Equal(Color.LawnGreen, Control<CheckBox>("right ticked").BackColor);
    }

    [Fact]
    public void ExplainShowsTheExplanation()
    {
        Open("one.questions", "##SET NAME\nOne\n" + Question("t-f", "Q", "(correct)True\nFalse", "Because it is."));
        SetList().SelectedIndex = 0;
        Click("Quiz Me!");

        // Explain shows the explanation section as a message box.
        Assert.Equal(new[] { "Because it is." }, MessagesOf(() => Click("Explain")));
    }

    [Fact]
    public void CloseClosesTheWindow()
    {
        Open();

        Click("Close");

        // Closing a form shown with Show disposes it.
        Assert.True(form.IsDisposed);
    }
}
