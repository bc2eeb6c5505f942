/*
 * Builds a real MainForm per test, since xUnit makes a new class instance for each test, and
 * drives it as a user would. Toolbar buttons are found by their text. Cells are clicked by setting
 * the grid control's highlighted row and column, then raising its mouse handlers. Menus are
 * clicked through PerformClick. The grid and selection objects are read from private fields in the
 * constructor and inspected after each action. Members are found by name through reflection, so a
 * renamed field or handler fails with an exception rather than an assert.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Data;
using GALRAVIO;
using Utils;
using Xunit;

namespace Sudoku3D.Tests
{
    /// <summary>
    /// The main window as the program builds it; its parts are reached through its fields and
    /// driven through the same handlers as the mouse and the menus.
    /// </summary>
    public class WindowTests
    {
        /// <summary>
        /// Covers public and non-public instance members. Call adds DeclaredOnly and walks the base
        /// types itself.
        /// </summary>
        private const BindingFlags ANY = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        private readonly MainForm form = new MainForm();
        private readonly DataGrid2D grid;
        private readonly DataSelected selection;

        public WindowTests()
        {
            // These are the objects the controls act on, so reading them after a click shows what
            // the click did.
            grid = (DataGrid2D)Field(form, "dataGrid2D");
            selection = (DataSelected)Field(Field(form, "topButtonsPanel"), "dataSelected");
        }

        private static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, ANY).GetValue(owner);
        }

        private static void Call(object target, string method, params object[] args)
        {
            // Handlers such as OnClick are protected members declared on framework base classes.
            // Each type is tried from the most derived upward, so an override is found before the
            // base version.
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo info = type.GetMethod(method, ANY | BindingFlags.DeclaredOnly, null, args.Select(a => a.GetType()).ToArray(), null);
                if (info != null)
                {
                    info.Invoke(target, args);
                    return;
                }
            }
            // Reached only when no type in the chain declares a matching method.
            throw new MissingMethodException(method);
        }

        private void ClickBar(string text)
        {
            Control bar = (Control)Field(form, "topButtonsPanel");
            // Single throws unless exactly one button carries the text. OnClick raises Click as a
            // mouse click would.
            Call(bar.Controls.OfType<Button>().Single(b => b.Text == text), "OnClick", EventArgs.Empty);
        }

        private void ClickCell(int row, int col)
        {
            object grid2D = Field(form, "grid2D");
            // The target cell is set first. Then OnMouseEnter, OnMouseDown and OnClick run in the
            // order a real left click raises them, so the grid acts on row and col.
            grid2D.GetType().GetField("highlightedRowTmp", ANY).SetValue(grid2D, row);
            grid2D.GetType().GetField("highlightedColTmp", ANY).SetValue(grid2D, col);
            Call(grid2D, "OnMouseEnter", EventArgs.Empty);
            Call(grid2D, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            Call(grid2D, "OnClick", EventArgs.Empty);
        }

        private void Menu(string name)
        {
            ((ToolStripMenuItem)Field(form, name)).PerformClick();
        }

        private void LoadAndPlay()
        {
            new DataLoad().LoadGrid("grilles/facile.sud", grid);
            // The grid is put in CREATION, the state reached by entering a grid; Play then moves
            // it to SOLVING, as the next test checks.
            grid.State = AbstractDataGrid.ENUM_State.CREATION;
            Menu("menuFilePlay");
        }

        [Fact]
        public void GridIsEnteredByArmingANumberAndClickingACellThenErased()
        {
            ClickBar("5");
            Assert.True(selection.Active);
            ClickCell(0, 0);

            Assert.Equal(DataCell.ENUM_State.SINGLE, grid.GetDataCell(0, 0).State);
            Assert.Equal(5, grid.GetDataCell(0, 0).Value);
            Assert.Equal(AbstractDataGrid.ENUM_State.CREATION, grid.State);
            // Entering a given keeps the grid in CREATION and enables Play.
            Assert.True(((ToolStripMenuItem)Field(form, "menuFilePlay")).Enabled);

            Control infos = (Control)Field(form, "infosBottomPanel");
            // Puts a level and score on the bottom panel so the test can see that erasing and
            // entering a new grid replace them.
            Call(infos, "SetLevelAndScore", "facile", 127);
            Menu("menuFileEraseGrid");
            Assert.Equal(AbstractDataGrid.ENUM_State.EMPTY, grid.State);
            Assert.Equal(DataCell.ENUM_State.FREE, grid.GetDataCell(0, 0).State);

            // the next grid shows its own count, not the erased grid's level
            ClickBar("5");
            ClickCell(0, 0);
            Assert.Equal("Nombre de cases remplies d'origine : 1/81", infos.Controls[0].Text.Trim());
        }

        [Fact]
        public void PlayWritesInPenPencilAndTrialModes()
        {
            LoadAndPlay();
            Assert.Equal(AbstractDataGrid.ENUM_State.SOLVING, grid.State);
            // Play starts in PEN mode, where a number goes in as a USER value. "Crayon" switches
            // to candidates and "Hypothèse" to trial values.
            Assert.Equal(DataSelected.ENUM_UserMode.PEN, selection.Mode);

            ClickBar("4");
            ClickCell(0, 2);
            ClickBar("Crayon");
            ClickBar("2");
            ClickCell(0, 3);
            ClickBar("Hypothèse");
            ClickBar("6");
            ClickCell(0, 5);

            Assert.Equal(DataCell.ENUM_State.USER, grid.GetDataCell(0, 2).State);
            Assert.Equal(4, grid.GetDataCell(0, 2).Value);
            Assert.Equal(DataCell.ENUM_State.CANDIDATE, grid.GetDataCell(0, 3).State);
            Assert.Equal(new byte[] { 2 }, grid.GetDataCell(0, 3).Candidates);
            Assert.Equal(DataCell.ENUM_State.TRIAL, grid.GetDataCell(0, 5).State);
            // a given is not overwritten
            ClickBar("9");
            ClickCell(0, 0);
            Assert.Equal(5, grid.GetDataCell(0, 0).Value);
        }

        [Fact]
        public void ContextMenuAndWheelChooseTheNumberAndTheMode()
        {
            LoadAndPlay();
            ClickCell(0, 2);
            ToolStripMenuItem[] pencilItems = (ToolStripMenuItem[])Field(Field(form, "grid2D"), "pencilContextMenuList");
            // Index 6 of the pencil menu is the number 7, so the cell's only candidate becomes 7
            // and the mode switches to PENCIL.
            pencilItems[6].PerformClick();

            Assert.Equal(new byte[] { 7 }, grid.GetDataCell(0, 2).Candidates);
            Assert.Equal(DataSelected.ENUM_UserMode.PENCIL, selection.Mode);

            ClickBar("9");
            // The wheel wraps the number over 0..9: +120 takes 9 to 0, and two steps of -120 take
            // 0 to 9 and then to 8.
            Call(form, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 0, 0, 120));
            Assert.Equal(0, selection.Number);
            Call(form, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 0, 0, -120));
            Call(form, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 0, 0, -120));
            Assert.Equal(8, selection.Number);
        }

        [Fact]
        public void UndoAndRedoWalkThroughTheMoves()
        {
            LoadAndPlay();
            ClickBar("4");
            ClickCell(0, 2);

            Menu("menuEditUndo");
            Assert.Equal(DataCell.ENUM_State.FREE, grid.GetDataCell(0, 2).State);
            Menu("menuEditRedo");
            Assert.Equal(4, grid.GetDataCell(0, 2).Value);

            // an undo on a cleared history, then a new level
            HistoLevels<DataGrid2D> history = HistoLevels<DataGrid2D>.GetInstance();
            history.Clear();
            // PrevLevel on an empty history must not throw, and the level added afterwards becomes
            // the current one.
            history.PrevLevel();
            history.AddLevel(grid);
            // The current level holds the grid with the redone 4.
            Assert.Equal(4, history.GetLevel().DataGrid.GetDataCell(0, 2).Value);
        }

        [Fact]
        public void PencilMarksAreFilledAndErased()
        {
            LoadAndPlay();

            Menu("menuGridAutoFillCand");
            // Auto-fill writes the digits the givens allow in the cell: for row 0, column 2 of
            // facile.sud these are 1, 2 and 4.
            Assert.Equal(new byte[] { 1, 2, 4 }, grid.GetDataCell(0, 2).Candidates);
            Menu("menuGridEraseCand");
            // Erasing clears the candidates of every cell, leaving a total of 0.
            Assert.Equal(0, grid.GetCandidatesTotalNb());
        }

        [Fact]
        public void HintAndStepShowInTheBottomTab()
        {
            LoadAndPlay();

            Menu("menuSoluceHint");
            TabPage tab = (TabPage)Field(form, "tabHintSolution");
            Assert.Equal("Astuce", tab.Text);
            // The hint names the cell, L1C6 for row 0, column 5 counted from 1, but leaves it
            // empty; the step then writes the value.
            Assert.Contains("[8] dans la case L1C6", tab.Controls[0].Controls[0].Text);
            Assert.Equal(DataCell.ENUM_State.FREE, grid.GetDataCell(0, 5).State);

            Menu("menuSoluceStep");
            Assert.Equal(8, grid.GetDataCell(0, 5).Value);
        }

        [Fact]
        public void ToolbarButtonWithoutBitmapTakesNoImageOfTheList()
        {
            CustomToolStrip toolStrip = new CustomToolStrip(32);
            toolStrip.AddButton(null, "Jouer", null, null);
            toolStrip.AddButton(new Bitmap(20, 20), "Imprimer", null, null);

            // ImageIndex -1 means no image. The second button's bitmap takes index 0, so the null
            // bitmap must not have taken a slot.
            Assert.Equal(-1, ((ToolStripButton)toolStrip.Items[0]).ImageIndex);
            Assert.Equal(0, ((ToolStripButton)toolStrip.Items[1]).ImageIndex);
        }

        [Fact]
        public void HelpShowsTheShippedHelpText()
        {
            HelpDialog help = (HelpDialog)Field(form, "helpDialog");
            // A text starting with the heading shows that the dialog read its help content.
            Assert.StartsWith("SUDOKU 3D PRO - AIDE", help.Controls[0].Text);
        }
    }
}
