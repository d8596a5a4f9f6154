using System;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace torneTec.LibraryBrowser
{
    /// <summary>
    /// Owner-drawn tooltip that shows ImageFilePath\ImageFileName.png, or an embedded default image
    /// when that file is absent. Its size is always the fixed tooltip image size.
    /// </summary>
    public class BrowserTooltip : ToolTip
    {
        // Specify the path where the tooltip image should be fetched.
        private string i_ImageFilePath =null;

        // Specify the name of the tooltip image.
        private string i_ImageFileName = null;

        /// <summary>
        /// Reloaded on every Draw and disposed straight after, so no image is kept between paints.
        /// </summary>
        private Bitmap i_Image = null;
        private string i_ImageSource = string.Empty;

        public BrowserTooltip()
            : base()
        {
            //OwnerDraw has to be set as true to draw the UI of the tooltip.
            this.OwnerDraw = true;

            //Draw and Popup are the events 
            this.Popup += new PopupEventHandler(this.BrowserTooltip_Popup);
            // Draw is raised only because OwnerDraw is true; without it the default tooltip is
            // painted instead.
            this.Draw += new DrawToolTipEventHandler(this.BrowserTooltip_Draw);
            this.i_Image = null;
        }

        public string ImageFilePath
        {
            get
            {
                return this.i_ImageFilePath;

            }

            set
            {
                this.i_ImageFilePath = value;
            }
        }

        public string ImageFileName
        {
            get
            {
                return this.i_ImageFileName;

            }

            set
            {
                this.i_ImageFileName = value;
            }
        }

        /// <summary>
        /// This function draws the UI for the tooltip.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BrowserTooltip_Draw(object sender, DrawToolTipEventArgs e)
        {
            // Any failure while painting is swallowed, so whatever was drawn before the failure
            // stays on screen.
            try
            {

                using (LinearGradientBrush linearBrush = new LinearGradientBrush(e.Bounds, Color.AntiqueWhite, Color.CornflowerBlue, LinearGradientMode.ForwardDiagonal))  //color gradient for the tooltip UI
                {
                    // Fill the rectangle.  
                    e.Graphics.FillRectangle(linearBrush, e.Bounds);
                    linearBrush.Dispose();
                }
                // Draw a border for the UI.
                e.DrawBorder();

                // For example, "C:\lib" and "cube" give "C:\lib\cube.png". A null path or name
                // adds nothing, so the file is usually not found and the default image is used.
                i_ImageSource = i_ImageFilePath + "\\" + i_ImageFileName + ".png";
                Stream imageStream;
                if (File.Exists(i_ImageSource)) // check whether the file exists?
                {
                    // libgdiplus opens a named file itself, past Mono's mapping of "\\": read it through System.IO.
                    imageStream = new MemoryStream(File.ReadAllBytes(i_ImageSource));
                    i_Image = new Bitmap(imageStream);    //The tool tip image from the library browser directory
                }
                else
                {
                    // GetManifestResourceStream returns null when the name does not match an
                    // embedded resource. The Bitmap constructor then throws, and only the gradient
                    // and border remain.
                    imageStream = this.GetType().Assembly.GetManifestResourceStream("torneTec.MotionDesk.LibraryBrowser.Resources.defaulttooltip.png");  //Read the image from the resources
                    i_Image = new Bitmap(imageStream);
                }
                // Draw the image on the tooltip
                e.Graphics.DrawImage(i_Image, 0, 0, Constants.TooltipImageWidth, Constants.TooltipImageHeight);

                //Disposing the image object after usage.
                i_Image.Dispose();
                imageStream.Close();
                e.Graphics.Dispose();
            }
            catch (FileNotFoundException) //FNF Exceptions
            {
            }
            catch (Exception) //Unknown exceptions
            {
            }
        }
       
        /// <summary>
        /// Sets the size of tooltip for the image.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BrowserTooltip_Popup(object sender, PopupEventArgs e)
        {
            // The size is fixed to the image size, so the tooltip text never affects it. Draw
            // fills exactly these bounds.
            e.ToolTipSize = new Size(Constants.TooltipImageWidth, Constants.TooltipImageHeight);
        }
    }
}
