/*
 * Holds the game's shared text-style presets as public static fields and builds every one of them
 * in a single static constructor. Because C# runs that constructor before the first access to any
 * member, reading any preset causes all of them to be created first. The presets come in groups:
 * general window text, the Ahoy set, button labels, core-stat labels, and a few small utility
 * styles. They are built from the three font faces in FontFace and from opaque Color32 values.
 */
using UnityEngine;
namespace ui.q.raw.txt
{
    public static class TxtPreset
    {
        /// <summary>
        /// These fields are not readonly, so other code may reassign a preset after the static
        /// constructor has set it.
        /// </summary>
        public static TextStyle Header;
        public static TextStyle HeaderPlayerLvl;
        public static TextStyle WindowTitle;
        public static TextStyle Tab;
        public static TextStyle Accent;
        public static TextStyle Normal;
        public static TextStyle AhoyVictory;
        public static TextStyle AhoyDefeat;
        public static TextStyle AhoyYellow;
        public static TextStyle AhoyAccent;
        public static TextStyle AhoyNormal;
        public static TextStyle AhoySmall;
        public static TextStyle BtnGreen;
        public static TextStyle BtnBlue;
        public static TextStyle BtnDisabled;
        public static TextStyle MapText;
        public static TextStyle SkillAmount;
        public static TextStyle Comment;
        public static TextStyle CoreAttr;
        public static TextStyle CoreDamage;
        public static TextStyle CoreCritDamage;
        public static TextStyle CoreHealth;
        public static TextStyle CoreDodge;
        public static TextStyle Preloader;
        public static TextStyle Version;
        public static TextStyle CollectionLevel;
        public static TextStyle SpinnerText;

        /// <summary>
        /// The TextStyle calls use three argument shapes. The short form passes face, size and
        /// colour. A second form adds a number and a second colour. The long form goes on to a
        /// sixth number, a colour, a bool and two more colours.
        /// </summary>
        static TxtPreset()
        {
            // Header passes 2 in the fourth position, where WindowTitle, Tab and the button styles
            // pass a fraction such as 0.8 or 0.6. It shares its first and second colour with
            // WindowTitle and differs only in that number and in font size.
            Header = new TextStyle(types.FontFace.Cartonsix, 40, new Color32(79, 56, 43, 255), 2, new Color32(248, 195, 129, 255));
            // This is the long argument form. It passes 0 and new Color() to fill the fourth and
            // fifth positions so that the later arguments can be given.
            HeaderPlayerLvl = new TextStyle(types.FontFace.Cartonsix, 40, Color.white, 0, new Color(), 0.8, new Color32(89, 36, 0, 255), true, new Color32(252, 255, 159, 255), new Color32(255, 183, 0, 255));
            WindowTitle = new TextStyle(types.FontFace.Cartonsix, 60, new Color32(79, 56, 43, 255), 0.8, new Color32(248, 195, 129, 255));
            Tab = new TextStyle(types.FontFace.CalibriBold, 28, new Color32(100, 77, 64, 255), 0.6, new Color32(245, 205, 159, 255));
            Accent = new TextStyle(types.FontFace.CalibriBold, 28, new Color32(100, 77, 64, 255));
            Normal = new TextStyle(types.FontFace.Calibri, 28, new Color32(100, 77, 64, 255));

            // AhoyVictory and AhoyDefeat use the same long argument form with identical size,
            // numbers and flag. They differ only in their last three colours.
            AhoyVictory = new TextStyle(types.FontFace.Cartonsix, 56, Color.white, 0, new Color(), 0.6, new Color32(153, 0, 0, 255), true, new Color32(255, 221, 0, 255), new Color32(255, 146, 0, 255));
            AhoyDefeat = new TextStyle(types.FontFace.Cartonsix, 56, Color.white, 0, new Color(), 0.6, new Color32(23, 23, 23, 255), true, new Color32(255, 0, 0, 255), new Color32(176, 0, 0, 255));
            AhoyYellow = new TextStyle(types.FontFace.CalibriBold, 28, new Color32(255, 225, 0, 255));
            AhoyAccent = new TextStyle(types.FontFace.CalibriBold, 28, new Color32(206, 179, 140, 255));
            AhoyNormal = new TextStyle(types.FontFace.Calibri, 28, new Color32(206, 179, 140, 255));
            AhoySmall = new TextStyle(types.FontFace.CalibriBold, 24, new Color32(206, 179, 140, 255));

            // The three button styles share face, size and the 0.6 value. Only their two colours
            // distinguish them.
            BtnGreen = new TextStyle(types.FontFace.CalibriBold, 28, new Color32(62, 79, 43, 255), 0.6, new Color32(220, 248, 129, 255));
            BtnBlue = new TextStyle(types.FontFace.CalibriBold, 28, new Color32(22, 70, 84, 255), 0.6, new Color32(129, 248, 240, 255));
            BtnDisabled = new TextStyle(types.FontFace.CalibriBold, 28, new Color32(79, 56, 43, 255), 0.6, new Color32(204, 145, 110, 255));

            MapText = new TextStyle(types.FontFace.CalibriBold, 28, new Color32(255, 225, 255, 255));
            SkillAmount = new TextStyle(types.FontFace.CalibriBold, 28, new Color32(255, 245, 217, 255));
            Comment = new TextStyle(types.FontFace.Calibri, 24, new Color32(100, 77, 64, 255));
            // The Core styles all use the long form up to the seventh argument and share the same
            // trailing dark colour. Apart from CoreAttr's smaller size of 24, each differs only in
            // its main colour.
            CoreAttr = new TextStyle(types.FontFace.CalibriBold, 24, new Color32(255, 255, 255, 255),
                0, new Color(), 0.25, new Color32(41, 20, 13, 255));
            CoreDamage = new TextStyle(types.FontFace.CalibriBold, 28, new Color32(255, 183, 0, 255),
                0, new Color(), 0.25, new Color32(41, 20, 13, 255));
            CoreCritDamage = new TextStyle(types.FontFace.CalibriBold, 28, new Color32(255, 0, 0, 255),
                0, new Color(), 0.25, new Color32(41, 20, 13, 255));
            CoreHealth = new TextStyle(types.FontFace.CalibriBold, 28, new Color32(170, 232, 0, 255),
                0, new Color(), 0.25, new Color32(41, 20, 13, 255));
            CoreDodge = new TextStyle(types.FontFace.CalibriBold, 28, new Color32(0, 207, 255, 255),
                0, new Color(), 0.25, new Color32(41, 20, 13, 255));

            // These styles are the simplest form: CalibriBold at a given size with one colour.
            Preloader = new TextStyle(types.FontFace.CalibriBold, 28, Color.white);
            Version = new TextStyle(types.FontFace.CalibriBold, 14, Color.white);
            CollectionLevel = new TextStyle(types.FontFace.CalibriBold, 20, new Color32(255, 245, 217, 255));
            SpinnerText = new TextStyle(types.FontFace.CalibriBold, 24, Color.white);
        }
    }
}
