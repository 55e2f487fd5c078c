/*
 * Checks ImageItem.GetImageItem on real files in a new temporary folder. A 4 by 3 TIFF saved
 * through GDI+ must give its width, its height, "Uncompressed" as the compression, its length on
 * disk as Size, and the Image document type. A plain text file must give null. The finally block
 * deletes the folder even when an assertion fails, so no files are left behind.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

using TORTEZA.SysMessagingItems;
using Xunit;

namespace Tests.Common
{
    public class ImageItemTests
    {
        [Fact]
        public void GetImageItemReadsTheSizeAndTagsOfAnImageAndRefusesOtherFiles()
        {
            string strDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(strDir);
            try
            {
                // A TIFF keeps its size and compression as image properties (tags 256, 257, 259).
                string strImage = Path.Combine(strDir, "small.tif");
                using (Bitmap objBitmap = new Bitmap(4, 3))
                {
                    objBitmap.Save(strImage, ImageFormat.Tiff);
                }
                ImageItem objItem = new ImageItem().GetImageItem(strImage);
                Assert.NotNull(objItem);
                Assert.Equal(4, objItem.ImageWidth);
                Assert.Equal(3, objItem.ImageHeight);
                Assert.Equal("Uncompressed", objItem.Compression);
                Assert.Equal(new FileInfo(strImage).Length, objItem.Size);
                Assert.Equal(DocumentType.Image, objItem.Type);

                string strText = Path.Combine(strDir, "notes.txt");
                File.WriteAllText(strText, "not an image");
                // Here the same call gets a file that cannot be opened as an image, and the test
                // expects null rather than an exception.
                Assert.Null(new ImageItem().GetImageItem(strText));
            }
            finally
            {
                Directory.Delete(strDir, true);
            }
        }
    }
}
