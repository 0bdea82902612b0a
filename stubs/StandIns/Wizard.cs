// Stand-in for the outside framework's wizard controls, written from their callers in src/: a
// step control, the wizard that shows one step at a time with Back, Next, Finish and Cancel, and
// the wizard with a header.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WelmeVio.Text;

namespace WelmeVio.Windows.Forms.Wizard {
    public enum WizardAction {
        BackButton,
        NextButton,
        FinishButton,
        CancelButton
    }

    public delegate void FinishHandler();

    /// <summary>
    /// A horizontal line.
    /// </summary>
    public class SeparatorLine : Control {
        public int SWidth {
            get { return Width; }
            set { Width = value; }
        }

        protected override void OnPaint(PaintEventArgs e) {
            e.Graphics.DrawLine(SystemPens.ControlDark, 0, 0, Width, 0);
        }
    }

    /// <summary>
    /// One page of a wizard. Its title panel shows the Heading.
    /// </summary>
    public class WizardStep : UserControl {
        protected Panel pnlStepTitle;
        protected SeparatorLine sepStepTitle;
        private readonly Label labelStepTitle;
        private string heading = "";

        public WizardStep() {
            pnlStepTitle = new Panel();
            sepStepTitle = new SeparatorLine();
            labelStepTitle = new Label();

            labelStepTitle.Dock = DockStyle.Fill;
            labelStepTitle.TextAlign = ContentAlignment.MiddleLeft;
            labelStepTitle.Font = new Font("Tahoma", 9.75F, FontStyle.Bold);
            sepStepTitle.Dock = DockStyle.Bottom;
            sepStepTitle.Height = 1;

            pnlStepTitle.Dock = DockStyle.Top;
            pnlStepTitle.Height = 37;
            pnlStepTitle.Controls.Add(labelStepTitle);
            pnlStepTitle.Controls.Add(sepStepTitle);
            Controls.Add(pnlStepTitle);
        }

        public string Heading {
            get { return heading; }
            set {
                heading = value;
                labelStepTitle.Text = value;
            }
        }

        public string Description { get; set; }

        public string StepName { get; set; }

        public string HelpLink { get; set; }

        internal WizardControl Owner { get; set; }

        internal void HideTitle() {
            pnlStepTitle.Visible = false;
        }

        public virtual bool QueryMoveNext() {
            return true;
        }

        public virtual bool QueryMoveBack() {
            return true;
        }

        /// <summary>
        /// Called when the step is shown, with the action that showed it.
        /// </summary>
        public virtual void WizardGotFocus(WizardAction action) {
        }

        /// <summary>
        /// Called on every step when the wizard finishes or is cancelled.
        /// </summary>
        public virtual void WizardFinalize(WizardAction action) {
        }

        protected void OnRequestButtonsEnable(WizardAction action) {
            if(Owner != null) {
                Owner.RequestButton(this, action, true);
            }
        }

        protected void OnRequestButtonsDisable(WizardAction action) {
            if(Owner != null) {
                Owner.RequestButton(this, action, false);
            }
        }
    }

    /// <summary>
    /// Shows its steps one at a time. A newly shown step starts with every button enabled; a
    /// step's button requests count only while it is the current step. Finish shows on the last
    /// step only.
    /// </summary>
    public class WizardControl : UserControl {
        private readonly List<WizardStep> steps = new List<WizardStep>();
        private int current = -1;
        private readonly Panel panelSteps;
        private readonly FlowLayoutPanel panelButtons;
        protected Button btnBack;
        protected Button btnNext;
        protected Button btnFinish;
        protected Button btnCancel;

        public event FinishHandler Finish;

        public WizardControl() {
            panelSteps = new Panel();
            panelSteps.Dock = DockStyle.Fill;

            panelButtons = new FlowLayoutPanel();
            panelButtons.Dock = DockStyle.Bottom;
            panelButtons.Height = 36;
            panelButtons.FlowDirection = FlowDirection.RightToLeft;
            panelButtons.Padding = new Padding(6);

            btnCancel = AddButton("btnCancel", "Cancel", Cancel);
            btnFinish = AddButton("btnFinish", "&Finish", ClickFinishButton);
            btnNext = AddButton("btnNext", "&Next >", ClickNextButton);
            btnBack = AddButton("btnBack", "< &Back", Back);

            Controls.Add(panelSteps);
            Controls.Add(panelButtons);
        }

        public bool AllowMouseBack { get; set; }

        public bool ButtonsVisible {
            get { return panelButtons.Visible; }
            set { panelButtons.Visible = value; }
        }

        public Form FoundParentForm {
            get { return FindForm(); }
        }

        protected WizardStep CurrentStep {
            get { return current < 0 ? null : steps[current]; }
        }

        protected int CurrentStepIndex {
            get { return current; }
        }

        protected int StepCount {
            get { return steps.Count; }
        }

        public void AddStep(WizardStep step) {
            step.Owner = this;
            step.Dock = DockStyle.Fill;
            step.Visible = false;
            steps.Add(step);
            panelSteps.Controls.Add(step);
        }

        /// <summary>
        /// Shows the first step.
        /// </summary>
        public void Ready() {
            ShowStep(0, WizardAction.NextButton);
        }

        /// <summary>
        /// Moves on when the current step agrees, even while the Next button is disabled.
        /// </summary>
        public void ClickNextButton() {
            if(current + 1 < steps.Count && CurrentStep.QueryMoveNext()) {
                ShowStep(current + 1, WizardAction.NextButton);
            }
        }

        /// <summary>
        /// Finishes when the current step agrees, even while the Finish button is disabled.
        /// </summary>
        public void ClickFinishButton() {
            if(!CurrentStep.QueryMoveNext()) {
                return;
            }

            FinalizeSteps(WizardAction.FinishButton);
            if(Finish != null) {
                Finish();
            }
        }

        internal void RequestButton(WizardStep step, WizardAction action, bool enabled) {
            if(step == CurrentStep) {
                GetButton(action).Enabled = enabled;
            }
        }

        /// <summary>
        /// Called after a step is shown and has had WizardGotFocus.
        /// </summary>
        protected virtual void OnStepShown() {
        }

        private void Back() {
            if(current > 0 && CurrentStep.QueryMoveBack()) {
                ShowStep(current - 1, WizardAction.BackButton);
            }
        }

        private void Cancel() {
            FinalizeSteps(WizardAction.CancelButton);
            if(FoundParentForm != null) {
                FoundParentForm.Close();
            }
        }

        private void FinalizeSteps(WizardAction action) {
            foreach(WizardStep step in steps) {
                step.WizardFinalize(action);
            }
        }

        private void ShowStep(int index, WizardAction action) {
            if(CurrentStep != null) {
                CurrentStep.Visible = false;
            }
            current = index;

            btnBack.Enabled = btnNext.Enabled = btnFinish.Enabled = btnCancel.Enabled = true;
            btnFinish.Visible = current == steps.Count - 1;
            CurrentStep.Visible = true;

            CurrentStep.WizardGotFocus(action);
            OnStepShown();
        }

        private Button GetButton(WizardAction action) {
            switch(action) {
                case WizardAction.BackButton: return btnBack;
                case WizardAction.NextButton: return btnNext;
                case WizardAction.FinishButton: return btnFinish;
                default: return btnCancel;
            }
        }

        private Button AddButton(string name, string text, System.Action click) {
            var button = new Button();
            button.Name = name;
            button.Text = text;
            button.Size = new Size(80, 23);
            button.Click += (sender, e) => click();
            panelButtons.Controls.Add(button);
            return button;
        }
    }

    /// <summary>
    /// A wizard with a header: the header image, the current step's heading and description,
    /// "Step n of m", and a Close button.
    /// </summary>
    public class WizardControlWithHeader : WizardControl {
        protected Button btnClose;
        private readonly Panel panelHeader;
        private readonly PictureBox pictureHeader;
        private readonly Label labelHeading;
        private readonly Label labelDescription;
        private readonly Label labelStepNumber;

        public WizardControlWithHeader() {
            pictureHeader = new PictureBox();
            pictureHeader.Dock = DockStyle.Left;
            pictureHeader.Width = 48;
            pictureHeader.SizeMode = PictureBoxSizeMode.CenterImage;

            labelHeading = new Label();
            labelHeading.Dock = DockStyle.Top;
            labelHeading.Height = 16;
            labelHeading.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);

            labelDescription = new Label();
            labelDescription.Dock = DockStyle.Fill;

            labelStepNumber = new Label();
            labelStepNumber.Name = "labelStepNumber";
            labelStepNumber.Dock = DockStyle.Right;
            labelStepNumber.AutoSize = true;

            btnClose = new Button();
            btnClose.Name = "btnClose";
            btnClose.Text = "Close";
            btnClose.Dock = DockStyle.Right;

            panelHeader = new Panel();
            panelHeader.Dock = DockStyle.Top;
            panelHeader.BackColor = Color.White;
            panelHeader.Controls.Add(labelDescription);
            panelHeader.Controls.Add(labelHeading);
            panelHeader.Controls.Add(pictureHeader);
            panelHeader.Controls.Add(labelStepNumber);
            panelHeader.Controls.Add(btnClose);
            Controls.Add(panelHeader);
        }

        public Image HeaderImage {
            get { return pictureHeader.Image; }
            set { pictureHeader.Image = value; }
        }

        public DockStyle HeaderImageLocation {
            get { return pictureHeader.Dock; }
            set { pictureHeader.Dock = value; }
        }

        public int HeaderPanelHeight {
            get { return panelHeader.Height; }
            set { panelHeader.Height = value; }
        }

        public bool HelpInHeaderVisible { get; set; }

        public bool SideBarVisible { get; set; }

        public bool StepNumberVisible {
            get { return labelStepNumber.Visible; }
            set { labelStepNumber.Visible = value; }
        }

        /// <summary>
        /// Makes Escape on the form press Cancel.
        /// </summary>
        public void LinkCancelButtonWithForm(Form form) {
            form.CancelButton = btnCancel;
        }

        /// <summary>
        /// The header shows the step's heading, so the step's own title panel is hidden.
        /// </summary>
        protected override void OnStepShown() {
            CurrentStep.HideTitle();
            labelHeading.Text = CurrentStep.Heading;
            labelDescription.Text = CurrentStep.Description;
            labelStepNumber.Text = "Step {0} of {1}".FormatWith(CurrentStepIndex + 1, StepCount);
        }
    }
}
