/*
 * Shows a fixed list of preset colors in a drop-down the user cannot type into, drawing each entry
 * as a swatch followed by the color's name. The constructor loads the preset array into Items.
 * OnDrawItem fills the background, then DrawColor paints the swatch and reports where it ends, and
 * DrawText writes the name from there. The Color property gets and sets the selection as a Color
 * instead of an index.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

public class ColorComboBox : ComboBox
{
    #region Constructor

    public ColorComboBox()
        : base()
    {
        Items.Clear();
        // The Colors field initializer runs before this body, so the array is already filled; each
        // item is a boxed Color that the drawing code and the Color property cast back.
        foreach (Color color in Colors)
        {
            Items.Add(color);
        }

        // With OwnerDrawFixed, the control calls OnDrawItem for every entry.
        DrawMode = DrawMode.OwnerDrawFixed;
        DropDownStyle = ComboBoxStyle.DropDownList;
    }

    #endregion
    // Creates a list of preset based on System Colors.
    #region Fields

    private Color[] Colors =
    {
        Color.Transparent,
        Color.Black,
        Color.White,
        Color.DimGray,
        Color.Silver,
        Color.DarkRed,
        Color.Red,
        Color.IndianRed,
        Color.LightCoral,
        Color.Coral,
        Color.Chocolate,
        Color.Peru,
        Color.DarkOrange,
        Color.Orange,
        Color.Gold,
        Color.Yellow,
        Color.YellowGreen,
        Color.LawnGreen,
        Color.LightGreen,
        Color.LimeGreen,
        Color.Green,
        Color.DarkGreen,
        Color.MediumSpringGreen,
        Color.Turquoise,
        Color.Aqua,
        Color.DarkTurquoise,
        Color.DeepSkyBlue,
        Color.DodgerBlue,
        Color.RoyalBlue,
        Color.Blue,
        Color.BlueViolet,
        Color.Indigo,
        Color.Violet,
        Color.Purple,
        Color.Fuchsia,
        Color.DeepPink
    };

    #endregion

    // Draws individaul color tiles based on colors supplied.
    #region ComboBox-special methods

    protected override void OnDrawItem(DrawItemEventArgs e)
    {
        // An index below zero means there is no item to paint, so default drawing is used.
        if (e.Index < 0) 
            { base.OnDrawItem(e); } 
        else
        {
            Color color = (Color)Items[e.Index];
            int nextX = 0;

            using (SolidBrush back = new SolidBrush(e.BackColor)) e.Graphics.FillRectangle(back, e.Bounds);
            DrawColor(e, color, ref nextX);
            DrawText(e, color, nextX);
        }
    }

    private void DrawColor(DrawItemEventArgs e, Color color, ref int nextX)
    {
        // The swatch width is twice the row height minus 8: a 16-pixel row gives a 24-by-10
        // swatch, and nextX becomes 32.
        int margin = (e.Bounds.Height * 2) - 8;

        Rectangle rectangle = new Rectangle(
            e.Bounds.X + 3,
            e.Bounds.Y + 3,
            margin,
            e.Bounds.Height - 6);

        using (SolidBrush swatch = new SolidBrush(color)) e.Graphics.FillRectangle(swatch, rectangle);

        nextX = margin + 8;
    }

    private void DrawText(DrawItemEventArgs e, Color color, int nextX)
    {
        SolidBrush text = new SolidBrush(e.ForeColor);
        // Integer division centres the text vertically: a 16-pixel row with a 13-pixel font gives
        // an offset of 1.
        e.Graphics.DrawString(
            color.Name,
            e.Font,
            text,
            new PointF(
                nextX,
                e.Bounds.Y + ((e.Bounds.Height - e.Font.Height) / 2)));
        text.Dispose();
    }

    #endregion
    // Allows a color to be selected instead of an index.
    #region ColorComboBox methods

    public Color Color
    {
        get
        {
            // With nothing selected, the getter returns Black.
            if (this.SelectedItem != null)
                return (Color)SelectedItem;
            else return Color.Black;
        }
        set
        {
            // A color that is not in the list gives -1, which leaves the selection unchanged.
            int index = Items.IndexOf(value);
            if (index >= 0)
                this.SelectedIndex = index;
        }
    }

    #endregion
}
