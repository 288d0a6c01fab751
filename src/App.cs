/*
 * A Windows Forms quiz that finds question-set files in the working directory, parses the chosen
 * one into per-question lists, and shows random questions as single- or multi-answer choices. At
 * startup the form builds its controls and calls LoadQuestionsList, which fills the drop-down with
 * set names and a matching list of file names at the same indexes. Picking a set runs
 * BuildQuestionSet, which parses that file into parallel ArrayLists where index i holds question
 * i's fields. "Quiz Me!" and "Next >>" both run OnQuizMeClick, which picks a question, fills the
 * radio buttons or checkboxes, and calls ShuffleTheAnswers and PickSlot to reorder them on screen.
 * "Correct?" colours each visible choice through CheckAnswer, based on whether its raw answer text
 * starts with "(correct".
 */
using System;
using System.Collections;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

class App
{
    public static void Main()
    {
        // Application.Run shows the quiz form and runs the message loop until that form is closed.
        Application.Run(new QandA());
    }
}

/// <summary>
/// All quiz state lives in this one form: the controls, the parsed question lists and the
/// recent-question history.
/// </summary>
class QandA : Form
{
    private Button closeButton, quizMeButton, scoreButton, nextButton, explainMe;
    private ComboBox questionSetList;
    private TextBox questionText;
    /// <summary>
    /// The radio buttons and checkboxes are stacked on the same positions, and only one group is
    /// made visible for a given question, so the two groups never show at once.
    /// </summary>
    private RadioButton radioA, radioB, radioC, radioD, radioE;
    private CheckBox checkA, checkB, checkC, checkD, checkE;
    /// <summary>
    /// Holds the file name of the selected set, relative to the working directory;
    /// QuestionSetListValueChange sets it just before BuildQuestionSet reads it.
    /// </summary>
    private string questionSetFile;


    /// <summary>
    /// Used only for choosing questions; PickSlot creates its own Random for the answer order.
    /// </summary>
    private Random RandomClass = new Random();

    /// <summary>
    /// ALquestionSets is kept in step with the drop-down's items, so a selected index maps straight
    /// to a file name. The per-question lists must all hold numOfQuestions entries, which
    /// OnQuizMeClick checks before using them.
    /// </summary>
    private ArrayList ALquestionSets = new ArrayList(), ALquestionText = new ArrayList(), ALquestionID = new ArrayList();
    private ArrayList ALanswerA = new ArrayList(), ALanswerB = new ArrayList(), ALanswerC = new ArrayList(), ALanswerD = new ArrayList(), ALanswerE = new ArrayList();
    private ArrayList ALexplanation = new ArrayList(), ALquestionType = new ArrayList();

    private int numOfQuestions = 0;
    private string curQuestionText = "";
    private string curExplanationText = "";
    /// <summary>
    /// Index of the question on screen; OnScoreClick and ShuffleTheAnswers read it to find the
    /// question's answers and type.
    /// </summary>
    private int curQuestion = 0;
    /// <summary>
    /// lastQuestion and lastLastQuestion hold the two questions shown before the current one;
    /// OnQuizMeClick avoids them when it picks the next question.
    /// </summary>
    private int lastQuestion = 0;
    private int lastLastQuestion = 0;
    /// <summary>
    /// Client-area size that the layout below is computed from.
    /// </summary>
    private int cliWidth = 426, cliHeight = 300;
    /// <summary>
    /// cDefault has no value here; the constructor sets it once the controls are on the form.
    /// </summary>
    private Color cBad = Color.FromKnownColor(KnownColor.Red), cGood = Color.FromKnownColor(KnownColor.LawnGreen), cDefault, cRight = Color.FromKnownColor(KnownColor.Aquamarine);
    private CheckBox showCorrect;
    /// <summary>
    /// Y coordinates picked by PickSlot, one per answer letter, which ShuffleTheAnswers applies to
    /// the controls.
    /// </summary>
    private int locA = 0, locB = 0, locC = 0, locD = 0, locE = 0;

    public QandA()
    {
        // Create the radio buttons used as multiple choice bubbles
        radioA = new RadioButton();
        // The five vertical positions 90, 120, 150, 180 and 210 match PickSlot's slot table; each
        // control is cliWidth - 125 = 301 pixels wide.
        radioA.Location = new Point(115, 90);
        radioA.Text = "A";
        radioA.Size = new Size(cliWidth - 125, 30);
        radioA.Visible = false;

        radioB = new RadioButton();
        radioB.Location = new Point(115, 120);
        radioB.Text = "B";
        radioB.Size = new Size(cliWidth - 125, 30);
        radioB.Visible = false;
        radioC = new RadioButton();
        radioC.Location = new Point(115, 150);
        radioC.Text = "C";
        radioC.Size = new Size(cliWidth - 125, 30);
        radioC.Visible = false;
        radioD = new RadioButton();
        radioD.Location = new Point(115, 180);
        radioD.Text = "D";
        radioD.Size = new Size(cliWidth - 125, 30);
        radioD.Visible = false;
        radioE = new RadioButton();
        radioE.Location = new Point(115, 210);
        radioE.Text = "E";
        radioE.Size = new Size(cliWidth - 125, 30);
        radioE.Visible = false;


        // Create the checkboxs for multiple selection
        checkA = new CheckBox();
        // All radio buttons are added straight to the form, so Windows Forms treats them as one
        // group in which only one can be checked. The checkboxes have no such link, which is what
        // allows several answers to be chosen.
        checkA.Location = new Point(115, 90);
        checkA.Text = "A";
        checkA.Size = new Size(cliWidth - 125, 30);
        checkA.Visible = false;
        checkB = new CheckBox();
        checkB.Location = new Point(115, 120);
        checkB.Text = "B";
        checkB.Size = new Size(cliWidth - 125, 30);
        checkB.Visible = false;
        checkC = new CheckBox();
        checkC.Location = new Point(115, 150);
        checkC.Text = "C";
        checkC.Size = new Size(cliWidth - 125, 30);
        checkC.Visible = false;
        checkD = new CheckBox();
        checkD.Location = new Point(115, 180);
        checkD.Text = "D";
        checkD.Size = new Size(cliWidth - 125, 30);
        checkD.Visible = false;
        checkE = new CheckBox();
        checkE.Location = new Point(115, 210);
        checkE.Text = "E";
        checkE.Size = new Size(cliWidth - 125, 30);
        checkE.Visible = false;


        //Create the close button
        closeButton = new Button();
        closeButton.Location = new Point(8, cliHeight - 35);
        closeButton.Size = new Size(80, 25);
        closeButton.Text = "Close";

        // Call a method to handle pressing the close button
        closeButton.Click += new EventHandler(OnCloseClick);

        //Create the showCorrect button
        showCorrect = new CheckBox();
        showCorrect.Location = new Point(8, cliHeight - 95);
        showCorrect.Size = new Size(85, 50);
        showCorrect.Text = "Show corrected answers?";
        // Starts checked, so CheckAnswer also highlights correct answers the user did not pick.
        showCorrect.Checked = true;

        // Create the quiz me button
        quizMeButton = new Button();
        quizMeButton.Location = new Point(8, 35);
        quizMeButton.Size = new Size(80, 25);
        quizMeButton.Text = "Quiz Me!";

        // Call the method to handle the onClick event for the button
        quizMeButton.Click += new EventHandler(OnQuizMeClick);


        // Create the drop down menu for selecting questions to quiz:
        questionSetList = new ComboBox();
        questionSetList.Location = new Point(8, 5);
        questionSetList.Size = new Size(100, 25);
        questionSetList.Text = "Question Set";

        // Call the method to handle changing the question set in the combo box dropdown
        questionSetList.SelectedValueChanged += new EventHandler(QuestionSetListValueChange);


        // Create the explain button
        explainMe = new Button();
        // With cliWidth 426, (426 - 115) / 2 is 155 by integer division, so Correct? sits at x =
        // 155, Explain at 245 and Next at 335, all at y = cliHeight - 35 = 265.
        explainMe.Location = new Point((cliWidth - 115) / 2 + 90, cliHeight - 35);
        explainMe.Size = new Size(80, 25);
        explainMe.Text = "Explain";
        explainMe.Visible = false;

        // Call the method to handle pressing the explain button
        explainMe.Click += new EventHandler(OnExplainClick);

        // Create the next button
        nextButton = new Button();
        nextButton.Location = new Point((cliWidth - 115) / 2 + 180, cliHeight - 35);
        nextButton.Size = new Size(80, 25);
        nextButton.Text = "Next >>";
        nextButton.Visible = false;

        // Call the method to handle pressing the quiz me  button
        nextButton.Click += new EventHandler(OnQuizMeClick);

        // Create the score button
        scoreButton = new Button();
        scoreButton.Location = new Point((cliWidth - 115) / 2, cliHeight - 35);
        scoreButton.Size = new Size(80, 25);
        scoreButton.Text = "Correct?";
        scoreButton.Visible = false;

        // Call the method to handle pressing the score button
        scoreButton.Click += new EventHandler(OnScoreClick);


        // Create the top box to show the question
        questionText = new TextBox();
        questionText.Location = new Point(115, 5);
        questionText.Size = new Size(cliWidth - 125, 75);
        questionText.ReadOnly = true;
        questionText.Multiline = true;
        questionText.WordWrap = true;
        questionText.ScrollBars = ScrollBars.Vertical;
        questionText.Text = "Question Text";
        questionText.Visible = false;



        // Apply layout
        ClientSize = new Size(cliWidth, cliHeight);
        // Adding the controls here also makes the form their parent, which the next line depends
        // on.
        Controls.AddRange(new Control[] { closeButton, quizMeButton, questionSetList, questionText, explainMe, radioA, radioB, radioC, radioD, radioE, checkA, checkB, checkC, checkD, checkE, scoreButton, showCorrect, nextButton });

        // Add Titles
        Text = "Questions and Answers";
        // Read after the controls join the form, so this captures the colour the radio button
        // takes from the form; ClearAnswerControls and CheckAnswer reset choices back to it.
        cDefault = radioC.BackColor;


        // Load question sets
        LoadQuestionsList();
    }

    //Crawls the current directory (presumably where the .exe is) and loads all files that end in .questions
    //Files must be a specific format. If the file is not formatted correctly, the file will be ignored:
    private void LoadQuestionsList()
    {
        // The two flags are declared outside the file loop, so they are cleared again after each
        // file.
        string sData, cmpData;
        bool fFoundSetName = false, fFoundQuestionData = false;

        // Searches only the working directory, not subfolders, for files ending in .questions.
        string[] Files = Directory.GetFiles(".", "*.questions");
        foreach (string sFile in Files)
        {
            using (StreamReader sr = new StreamReader(sFile))
            {
                // The loop ends at end of file or once the first data line has been handled, so
                // only a file's header is read here.
                while ((sData = sr.ReadLine()) != null && !fFoundQuestionData)
                {
                    cmpData = sData.Trim();

                    // Markers are matched on the untrimmed line, so a marker with leading spaces
                    // is not recognised.
                    if (sData.StartsWith("##SET NAME"))
                    {
                        fFoundSetName = true;
                        continue;
                    }

                    // Lines starting with # and blank or whitespace-only lines are skipped before
                    // the first data line is decided.
                    if (sData.StartsWith("#") || cmpData.Length < 1)
                        continue;

                    // First non-comment line reached:
                    fFoundQuestionData = true;


                    // A file is listed only if a "##SET NAME" line comes before its first data
                    // line; that data line, untrimmed, becomes the set name. A file whose first
                    // data line comes before the marker is passed over.
                    if (fFoundSetName == true)
                    {
                        // Add set name to dropdown:
                        questionSetList.Items.Add(sData);


                        // Add filename to ArrayList for later loading of questions
                        ALquestionSets.Add(sFile.Substring(2, sFile.Length - 2));
                    }
                }

            }


            // Without this reset, a set-name marker in one file would carry over and list the next
            // file even if it has no marker.
            fFoundQuestionData = false;
            fFoundSetName = false;
        }
    }

    // returns the color to use for the answer box based on (isChecked, isCorrect) (true,true) = good or correct, (true,false) = bad or incorrect, (false,true) = correct
    private Color CheckAnswer(bool isChecked, bool fCorrect)
    {
        // Cases: chosen and correct gives cGood; chosen and wrong gives cBad; not chosen but
        // correct gives cRight if showCorrect is ticked, otherwise cDefault; not chosen and wrong
        // stays cDefault.
        Color cRet = cDefault;
        if (isChecked == true && fCorrect == true)
            cRet = cGood;
        if (isChecked == true && fCorrect == false)
            cRet = cBad;
        if (isChecked == false && fCorrect == true)
        {
            if (showCorrect.Checked == true)
            {
                cRet = cRight;
            }
            else
            {
                cRet = cDefault;
            }
        }

        return cRet;
    }

    // handle the click event on the button to check if the answer is correct
    private void OnScoreClick(object sender, EventArgs e)
    {
        // Only visible controls are scored, so hidden answers of the other control group or of
        // shorter question types are left alone. Radio and check letters read the same answer
        // lists at index curQuestion. Before any question is shown, every choice is hidden and
        // nothing changes.
        if (radioA.Visible == true)
            radioA.BackColor = CheckAnswer(radioA.Checked, ALanswerA[curQuestion].ToString().StartsWith("(correct"));
        if (radioB.Visible == true)
            radioB.BackColor = CheckAnswer(radioB.Checked, ALanswerB[curQuestion].ToString().StartsWith("(correct"));
        if (radioC.Visible == true)
            radioC.BackColor = CheckAnswer(radioC.Checked, ALanswerC[curQuestion].ToString().StartsWith("(correct"));
        if (radioD.Visible == true)
            radioD.BackColor = CheckAnswer(radioD.Checked, ALanswerD[curQuestion].ToString().StartsWith("(correct"));
        if (radioE.Visible == true)
            radioE.BackColor = CheckAnswer(radioE.Checked, ALanswerE[curQuestion].ToString().StartsWith("(correct"));
        if (checkA.Visible == true)
            checkA.BackColor = CheckAnswer(checkA.Checked, ALanswerA[curQuestion].ToString().StartsWith("(correct"));
        if (checkB.Visible == true)
            checkB.BackColor = CheckAnswer(checkB.Checked, ALanswerB[curQuestion].ToString().StartsWith("(correct"));
        if (checkC.Visible == true)
            checkC.BackColor = CheckAnswer(checkC.Checked, ALanswerC[curQuestion].ToString().StartsWith("(correct"));
        if (checkD.Visible == true)
            checkD.BackColor = CheckAnswer(checkD.Checked, ALanswerD[curQuestion].ToString().StartsWith("(correct"));
        if (checkE.Visible == true)
            checkE.BackColor = CheckAnswer(checkE.Checked, ALanswerE[curQuestion].ToString().StartsWith("(correct"));
    }

    // handle the click event on the button to show the explanation
    private void OnExplainClick(object sender, EventArgs e)
    {
        MessageBox.Show(curExplanationText, "Explanation", MessageBoxButtons.OK, MessageBoxIcon.Information);
    }

    // handle the click event on the button to close the window...
    private void OnCloseClick(object sender, EventArgs e)
    {
        Close();
    }

    // When a new question set is selected, re-build the question set based on the new selection
    private void QuestionSetListValueChange(object sender, EventArgs e)
    {
        // Works because LoadQuestionsList added each combo item and its file name at the same
        // time, so their indexes match.
        questionSetFile = ALquestionSets[questionSetList.SelectedIndex].ToString();
        numOfQuestions = 0;

        BuildQuestionSet();
    }

    // Build a question set for multiple choice quizing:
    private void BuildQuestionSet()
    {
        // Fields of the question being built, filled line by line until all nine are non-empty.
        string qID = "", qTxt = "", qType = "", ansA = "", ansB = "", ansC = "", ansD = "", ansE = "", exTxt = "";

        // Parser state: 1 question ID, 2 question text, 3 type, 4 answers, 5 explanation, 0 ignore
        // data lines.
        int ParsingVar = 0;


        // Every list is emptied so that the new set does not mix with the previous one and the
        // counts start equal.
        numOfQuestions = 0;
        ALquestionID.Clear();
        ALquestionText.Clear();
        ALanswerA.Clear();
        ALanswerB.Clear();
        ALanswerC.Clear();
        ALanswerD.Clear();
        ALanswerE.Clear();
        ALexplanation.Clear();
        ALquestionType.Clear();

        // Hides the old question's controls; they show again only when OnQuizMeClick runs.
        ClearAnswerControls();
        explainMe.Visible = false;
        scoreButton.Visible = false;
        questionText.Visible = false;
        nextButton.Visible = false;

        // A missing file leaves an empty set, which OnQuizMeClick later rejects with its own
        // message.
        if (!File.Exists(questionSetFile))
        {
            MessageBox.Show("Could not find a .questions file!");
            return;
        }

        using (StreamReader fp = new StreamReader(questionSetFile))
        {
            string sData, cmpData;
            while ((sData = fp.ReadLine()) != null)
            {
                cmpData = sData.Trim();
                // Each "##" marker only switches the state; the data comes on the lines after it.
                if (sData.StartsWith("##QUESTION ID"))
                {
                    ParsingVar = 1;
                    continue;
                }
                if (sData.StartsWith("##QUESTION TEXT"))
                {
                    ParsingVar = 2;
                    continue;
                }
                if (sData.StartsWith("##QUESTION TYPE"))
                {
                    ParsingVar = 3;
                    continue;
                }
                if (sData.StartsWith("##ANSWERS"))
                {
                    ParsingVar = 4;
                    continue;
                }
                if (sData.StartsWith("##EXPLANATION TEXT"))
                {
                    ParsingVar = 5;
                    continue;
                }


                // Checked after the markers, so other lines starting with # count as comments and
                // blank lines never overwrite a field.
                if (sData.StartsWith("#") || cmpData.Length < 1)
                    continue;

                switch (ParsingVar)
                {
                    // Only the explanation state drops back to 0, so stray lines after it are
                    // ignored until the next marker.
                    case 5:
                        exTxt = sData;
                        ParsingVar = 0;
                        break;
                    // Each answer line fills the first empty slot from A to E, so answers are
                    // taken in file order.
                    case 4:
                        if (ansA.Length == 0)
                        {
                            ansA = sData;
                            break;
                        }

                        if (ansB.Length == 0)
                        {
                            ansB = sData;
                            break;
                        }

                        if (ansC.Length == 0)
                        {
                            ansC = sData;
                            break;
                        }
                        if (ansD.Length == 0)
                        {
                            ansD = sData;
                            break;
                        }
                        // Once all five slots are full, further answer lines are dropped.
                        if (ansE.Length == 0)
                        {
                            ansE = sData;
                        }
                        break;
                    // Placeholder "<null>" values fill the unused slots so the completion check
                    // below can pass. A "4-" type needs answers A to D, and "t-f" needs only A and
                    // B.
                    case 3:
                        qType = sData;
                        if (qType.StartsWith("4-"))
                            ansE = "<null>";

                        if (qType.StartsWith("t-f"))
                        {
                            ansC = "<null>";
                            ansD = "<null>";
                            ansE = "<null>";
                        }
                        break;
                    // States 1 to 3 stay active, so each further data line replaces the value;
                    // with a question text over two lines, only the second is kept.
                    case 2:
                        qTxt = sData;
                        break;
                    case 1:
                        qID = sData;
                        break;
                    case 0:
                        break; //do nothing - default case
                }

                // Checked after every data line, so a question is saved as soon as whichever field
                // arrives last is filled. For a 4-basic entry that is usually the explanation
                // line, since E already holds "<null>".
                if (qID.Length > 0 && qTxt.Length > 0 && qType.Length > 0 && ansA.Length > 0 && ansB.Length > 0 && ansC.Length > 0 && ansD.Length > 0 && ansE.Length > 0 && exTxt.Length > 0)
                {
                    ALquestionID.Add(qID);
                    ALquestionText.Add(qTxt);
                    ALanswerA.Add(ansA);
                    ALanswerB.Add(ansB);
                    ALanswerC.Add(ansC);
                    ALanswerD.Add(ansD);
                    ALanswerE.Add(ansE);
                    ALexplanation.Add(exTxt);
                    ALquestionType.Add(qType);

                    numOfQuestions++;

                    // Reset values:
                    qID = "";
                    qTxt = "";
                    ansA = "";
                    ansB = "";
                    ansC = "";
                    ansD = "";
                    ansE = "";
                    exTxt = "";
                    qType = "";

                }
            }
        }

        // The lists are left empty, and OnQuizMeClick refuses to run while numOfQuestions is zero.
        if (numOfQuestions < 1)
        {
            MessageBox.Show("This .questions file was found, but did not contain any (valid) questions.");
        }


    }

    // Reset the radio and check box controls
    private void ClearAnswerControls()
    {
        // Blanks the text, hides, unchecks and recolours every choice control; positions are not
        // reset because ShuffleTheAnswers sets them each time.
        radioA.Text = "";
        radioB.Text = "";
        radioC.Text = "";
        radioD.Text = "";
        radioE.Text = "";

        checkA.Text = "";
        checkB.Text = "";
        checkC.Text = "";
        checkD.Text = "";
        checkE.Text = "";

        radioA.Visible = false;
        radioB.Visible = false;
        radioC.Visible = false;
        radioD.Visible = false;
        radioE.Visible = false;

        checkA.Visible = false;
        checkB.Visible = false;
        checkC.Visible = false;
        checkD.Visible = false;
        checkE.Visible = false;

        radioA.Checked = false;
        radioB.Checked = false;
        radioC.Checked = false;
        radioD.Checked = false;
        radioE.Checked = false;

        checkA.Checked = false;
        checkB.Checked = false;
        checkC.Checked = false;
        checkD.Checked = false;
        checkE.Checked = false;

        // Clears any red, green or aquamarine marks left by scoring the previous question.
        radioA.BackColor = cDefault;
        radioB.BackColor = cDefault;
        radioC.BackColor = cDefault;
        radioD.BackColor = cDefault;
        radioE.BackColor = cDefault;

        checkA.BackColor = cDefault;
        checkB.BackColor = cDefault;
        checkC.BackColor = cDefault;
        checkD.BackColor = cDefault;
        checkE.BackColor = cDefault;
    }

    // Answers marked as correct need to be displayed sensibly on the screen (without the (correct) marking)
    private string AnswerStringToDisplay(string s)
    {
        // Removes the "(correct)" marker so it never shows on screen; for example "(correct)
        // Paris" becomes " Paris", keeping the leading space.
        string correctString = "(correct)";
        if (s.StartsWith(correctString))
        {
            s = s.Substring(correctString.Length, s.Length - correctString.Length);
        }
        return s;
    }

    // Handle the actual quiz me button click here:
    private void OnQuizMeClick(object sender, EventArgs e)
    {
        // If no set is selected, prompt the user to select one
        if (questionSetList.SelectedIndex == -1)
        {
            MessageBox.Show("You must select a question set!");
            return;
        }

        // All nine lists must have one entry per counted question, or indexing them by curQuestion
        // below could fail.
        if (ALquestionID.Count != numOfQuestions || ALquestionText.Count != numOfQuestions || ALanswerA.Count != numOfQuestions || ALanswerB.Count != numOfQuestions || ALanswerC.Count != numOfQuestions || ALanswerD.Count != numOfQuestions || ALanswerE.Count != numOfQuestions || ALquestionType.Count != numOfQuestions || ALexplanation.Count != numOfQuestions)
        {
            string errorMsg = "ERROR: count mismatch while loading .question file!! Can not continue! numofQuestions:" + numOfQuestions.ToString() + "  ALquestionText.Count = " + ALquestionText.Count.ToString();
            MessageBox.Show(errorMsg);
            return;
        }

        // Reached when a set is selected but its file had no complete questions.
        if (numOfQuestions < 1)
        {
            MessageBox.Show("You need to select a questions set first");
            return;
        }

        // With more than two questions, draws are repeated until the index differs from the
        // current and previous question, and also from the one before that when there are more
        // than three. With exactly three, excluding three distinct indexes would leave nothing, so
        // that third check is dropped.
        int rndNum = curQuestion;
        if (numOfQuestions > 2)
        {
            // Avoid repeating the last questions asked
            while (rndNum == curQuestion || rndNum == lastQuestion || (numOfQuestions > 3 && rndNum == lastLastQuestion))
            {
                // With 3 questions, curQuestion = 0 and lastQuestion = 1, draws repeat until 2
                // comes up.
                rndNum = RandomClass.Next(numOfQuestions);
            }
        }
        else
        {
            // With one or two questions, a plain draw is used, so the same question can come up
            // again.
            rndNum = RandomClass.Next(numOfQuestions);
        }
        // The history moves back one place before curQuestion is overwritten, so nothing is lost.
        lastLastQuestion = lastQuestion;
        lastQuestion = curQuestion;
        curQuestion = rndNum;

        // Stored for OnExplainClick, which shows it in a message box.
        curExplanationText = ALexplanation[curQuestion].ToString();

        curQuestionText = ALquestionText[curQuestion].ToString();
        questionText.Visible = true;
        questionText.Text = ALquestionText[curQuestion].ToString();

        explainMe.Visible = true;
        scoreButton.Visible = true;
        nextButton.Visible = true;

        // Must run before the choices are filled, since it blanks their text and hides them.
        ClearAnswerControls();

        // Only the exact type strings "4-basic", "5-basic", "4-multi", "5-multi" and "t-f" show
        // answer controls; any other type shows the question text with no choices.
        if (ALquestionType[rndNum].ToString() == "4-basic")
        {
            radioA.Text = AnswerStringToDisplay(ALanswerA[rndNum].ToString());
            radioB.Text = AnswerStringToDisplay(ALanswerB[rndNum].ToString());
            radioC.Text = AnswerStringToDisplay(ALanswerC[rndNum].ToString());
            radioD.Text = AnswerStringToDisplay(ALanswerD[rndNum].ToString());

            radioA.Visible = true;
            radioB.Visible = true;
            radioC.Visible = true;
            radioD.Visible = true;
        }
        else if (ALquestionType[rndNum].ToString() == "5-basic")
        {
            radioA.Text = AnswerStringToDisplay(ALanswerA[rndNum].ToString());
            radioB.Text = AnswerStringToDisplay(ALanswerB[rndNum].ToString());
            radioC.Text = AnswerStringToDisplay(ALanswerC[rndNum].ToString());
            radioD.Text = AnswerStringToDisplay(ALanswerD[rndNum].ToString());
            radioE.Text = AnswerStringToDisplay(ALanswerE[rndNum].ToString());

            radioA.Visible = true;
            radioB.Visible = true;
            radioC.Visible = true;
            radioD.Visible = true;
            radioE.Visible = true;
        }
        else if (ALquestionType[rndNum].ToString() == "4-multi")
        {
            // The multi types use checkboxes, so more than one answer can be selected and scored.
            checkA.Text = AnswerStringToDisplay(ALanswerA[rndNum].ToString());
            checkA.Visible = true;

            checkB.Text = AnswerStringToDisplay(ALanswerB[rndNum].ToString());
            checkB.Visible = true;

            checkC.Text = AnswerStringToDisplay(ALanswerC[rndNum].ToString());
            checkC.Visible = true;

            checkD.Text = AnswerStringToDisplay(ALanswerD[rndNum].ToString());
            checkD.Visible = true;

        }
        else if (ALquestionType[rndNum].ToString() == "5-multi")
        {
            checkA.Text = AnswerStringToDisplay(ALanswerA[rndNum].ToString());
            checkA.Visible = true;

            checkB.Text = AnswerStringToDisplay(ALanswerB[rndNum].ToString());
            checkB.Visible = true;

            checkC.Text = AnswerStringToDisplay(ALanswerC[rndNum].ToString());
            checkC.Visible = true;

            checkD.Text = AnswerStringToDisplay(ALanswerD[rndNum].ToString());
            checkD.Visible = true;

            checkE.Text = AnswerStringToDisplay(ALanswerE[rndNum].ToString());
            checkE.Visible = true;
        }
        else if (ALquestionType[rndNum].ToString() == "t-f")
        {
            // True/false uses just radio buttons A and B; C to E hold "<null>" and stay hidden.
            radioA.Text = AnswerStringToDisplay(ALanswerA[rndNum].ToString());
            radioA.Visible = true;
            radioB.Text = AnswerStringToDisplay(ALanswerB[rndNum].ToString());
            radioB.Visible = true;
        }

        // Runs after the controls are filled and made visible, and uses curQuestion, which now
        // matches rndNum.
        ShuffleTheAnswers();
    }

    // Choose which answers hold which controls - basically shuffle the answers so they always appear at different locations
    private void ShuffleTheAnswers()
    {
        // Chooses the slot count for the question type and moves each visible control to the y
        // position PickSlot gave its letter; x stays at 115.
        if (ALquestionType[curQuestion].ToString() == "4-basic")
        {
            PickSlot(4);
            radioA.Location = new Point(115, locA);
            radioB.Location = new Point(115, locB);
            radioC.Location = new Point(115, locC);
            radioD.Location = new Point(115, locD);
        }
        else if (ALquestionType[curQuestion].ToString() == "5-basic")
        {
            PickSlot(5);
            radioA.Location = new Point(115, locA);
            radioB.Location = new Point(115, locB);
            radioC.Location = new Point(115, locC);
            radioD.Location = new Point(115, locD);
            radioE.Location = new Point(115, locE);
        }
        else if (ALquestionType[curQuestion].ToString() == "4-multi")
        {
            PickSlot(4);
            checkA.Location = new Point(115, locA);
            checkB.Location = new Point(115, locB);
            checkC.Location = new Point(115, locC);
            checkD.Location = new Point(115, locD);
        }
        else if (ALquestionType[curQuestion].ToString() == "5-multi")
        {
            PickSlot(5);
            checkA.Location = new Point(115, locA);
            checkB.Location = new Point(115, locB);
            checkC.Location = new Point(115, locC);
            checkD.Location = new Point(115, locD);
            checkE.Location = new Point(115, locE);
        }
        else if (ALquestionType[curQuestion].ToString() == "t-f")
        {
            // Only two slots are drawn, so A and B swap between 90 and 120 while locC to locE keep
            // old values that are not used.
            PickSlot(2);
            radioA.Location = new Point(115, locA);
            radioB.Location = new Point(115, locB);
        }

    }

    // Actually pick a slot to put the control in
    private void PickSlot(int rng)
    {
        // Builds a random order of the first rng slot positions and writes it to locA to locE.
        ArrayList ALtempLoc = new ArrayList();
        string errMsg;
        int rndVar = 0;

        Random RandomClass = new Random();
        rndVar = RandomClass.Next(numOfQuestions);
        // These five positions match the ones laid out in the constructor, so answers always land
        // on the same 30-pixel grid.
        int[] OrderedLocs = new int[5] { 90, 120, 150, 180, 210 };
        // Randomly append or prepend each slot to produce a random ordering
        for (int i = 0; i < rng; i++)
        {
            // A coin flip either appends or prepends each slot. For rng = 4 with flips append,
            // prepend, append, prepend, the list grows from [90] to [120, 90], then [120, 90,
            // 150], then [180, 120, 90, 150], so A goes to 180, B to 120, C to 90 and D to 150.
            // The first flip makes no difference, since the list is empty.
            rndVar = RandomClass.Next(2);
            if (rndVar == 0)
            {
                ALtempLoc.Add(OrderedLocs[i]);
            }
            else if (rndVar == 1)
            {
                ALtempLoc.Insert(0, OrderedLocs[i]);
            }
            else
            {
                errMsg = "Error: PickSlot Rng Error - rng =" + rng.ToString() + " i=" + i.ToString() + "RandNum:" + rndVar.ToString();
                MessageBox.Show(errMsg);
            }
        }
        // Turns the boxed ints back into an int array, so the first rng entries can be read by
        // index.
        int[] ALloc = (int[])ALtempLoc.ToArray(typeof(int));
        locA = ALloc[0];
        locB = ALloc[1];
        // The guards stop reading past the list: for rng = 2 only locA and locB are set, rng = 4
        // adds C and D, and rng = 5 adds E.
        if (rng > 3)
        {
            locC = ALloc[2];
            locD = ALloc[3];
        }
        if (rng > 4)
            locE = ALloc[4];
    }
}
