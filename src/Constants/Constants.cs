/*
 * Holds the grid sizes, folder and file names, colours and fonts shared across the program, on a
 * struct with no instance state. Numbers and strings are compile-time constants. Colours and fonts
 * are static readonly instead, because Color and Font cannot be const, so they are built once when
 * the struct's static fields are initialised.
 */
using System.Drawing;

namespace Constants {
	public struct Constants {
		public const int BLOCK_SIZE = 3;    /// grid size : 3, 4, ...
		public const int GRID_MARGIN = 10;  /// margin between grid and form edge

		public const int OPACITY_MAX = 160; /// 50, 60, ... , 255

		/// path ..................................................

		public const string IMAGES_DIR = "images";
		public const string BACK_IMAGE_FILE = "connemara.jpg";
		public const string ABOUT_IMAGE_FILE = "about_image.gif";
		public const string ABOUT_TITLE_IMAGE_FILE = "about_title_image.gif";

		public const string GRID_DIR = "grilles";
		public const string GAME_DIR = "parties";
		public const string HELP_DIR = "aide";

		/// colors and fonts .......................................

		public static readonly Color FORM_BACK_COLOR = Color.FromArgb(255, 255, 250, 240);
		/// <summary>
		/// Same opaque value as the form background, so the grid shows no visible edge against the
		/// form.
		/// </summary>
		public static readonly Color GRID_BACK_COLOR = Color.FromArgb(255, 255, 250, 240);

		public static readonly Color BUTTON_BACK_COLOR = Color.BlanchedAlmond;

		/// <summary>
		/// The three-argument FromArgb leaves alpha at 255. Each border colour here is a darker
		/// shade of its fill, for example 200 against 128 per channel.
		/// </summary>
		public static readonly Color BUTTON_BACK_SINGLE_COLOR = Color.FromArgb(200, 200, 200);
		public static readonly Color BUTTON_BACK_SINGLE_BORDER_COLOR = Color.FromArgb(128, 128, 128);

		public static readonly Color BUTTON_BACK_USER_COLOR = Color.FromArgb(0, 130, 230);
		public static readonly Color BUTTON_BACK_USER_BORDER_COLOR = Color.FromArgb(0, 90, 160);

		public static readonly Color BUTTON_BACK_CAND_COLOR = Color.FromArgb(240, 180, 50);
		public static readonly Color BUTTON_BACK_CAND_BORDER_COLOR = Color.FromArgb(150, 120, 60);

		public static readonly Color BUTTON_BACK_TRIAL_COLOR = Color.FromArgb(255, 110, 110);
		public static readonly Color BUTTON_BACK_TRIAL_BORDER_COLOR = Color.FromArgb(190, 80, 80);

		public static readonly Font NUMBER_FONT = new Font("Bookman Old Style", 24, FontStyle.Regular);
		public static readonly Font CANDIDATE_FONT = new Font("Bookman Old Style", 10, FontStyle.Regular);

		/// <summary>
		/// Derived from CANDIDATE_FONT, so it must stay below it: static initialisers run in
		/// textual order, and moving this line up would pass null into the Font constructor.
		/// </summary>
		public static readonly Font CANDIDATE_SOLUCE_STEP_FONT = new Font(Constants.CANDIDATE_FONT, FontStyle.Bold);

		public static readonly Font CANDIDATE_CHECK_FONT = new Font(Constants.CANDIDATE_FONT, FontStyle.Bold);

		public static readonly Font BUTTON_FONT = new Font("Bookman Old Style", 14, FontStyle.Regular);
		public static readonly Color CANDIDATES_COLOR = Color.Black;

		public static readonly Color SOLUCE_STEP_SET_COLOR = Color.FromArgb(0, 0, 64);
		public static readonly Color SOLUCE_STEP_REMOVE_COLOR = Color.Red;
		public static readonly Color SOLUCE_STEP_ALGO_DARK_COLOR = Color.Green;
		public static readonly Color SOLUCE_STEP_ALGO_BRIGHT_COLOR = Color.LimeGreen;

		/// <summary>
		/// Background and removal marks share red, and added values reuse the same dark blue as
		/// SOLUCE_STEP_SET_COLOR.
		/// </summary>
		public static readonly Color CHECK_BACKGRD_COLOR = Color.Red;
		public static readonly Color CHECK_REMOVE_COLOR = Color.Red;
		public static readonly Color CHECK_ADD_COLOR = Color.FromArgb(0, 0, 64);

		/// rendering ..............................................

		public const string RENDERER = "Direct3D9 Rendering Subsystem";

	} // Constants
} // namespace Constants
