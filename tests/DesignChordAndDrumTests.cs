using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using MyControls;
using Xunit;

namespace MusicTalent.Tests
{
    /// <summary>
    /// The chord/drum designer (frmDesignChordAndDrum) as Mono runs it: the grid enters its empty
    /// new row before the library is read, a stored "True" must tick the 同时发音 box, and the new
    /// row (whose cells Mono always reads as null) is not saved.
    /// </summary>
    public class DesignChordAndDrumTests
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic;

        private static object Field(frmDesignChordAndDrum frm, string name)
        {
            return typeof(frmDesignChordAndDrum).GetField(name, Any).GetValue(frm);
        }

        [Fact]
        public void ShownLibraryPreviewsTheFirstChordAndSavesBackUnchanged()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "MusicTalent")))
            {
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            }
            string lib = Path.Combine(Path.GetTempPath(), "DESIGN" + Guid.NewGuid().ToString("N") + ".CRD");
            File.Copy(Path.Combine(dir, "MusicTalent", "CHORD_DRUM", "DEF_CHORD_001.CRD"), lib);
            byte[] before = File.ReadAllBytes(lib);
            using (frmDesignChordAndDrum frm = new frmDesignChordAndDrum(lib))
            {
                frm.Show();
                Application.DoEvents();
                DataGridView grid = (DataGridView)Field(frm, "dataGridView1");
                Assert.Equal(8, grid.Rows.Count);
                Assert.Equal(true, grid.Rows[0].Cells[5].Value);
                // row 0 (C: 1 3 5 sounding together) is in the preview panel
                UserControl1 preview = (UserControl1)Field(frm, "userControl1x");
                Assert.Equal(new[] { "135", "DY" }, new[] { preview.LeftDecoratedSound_Symbol, preview.LeftDecoratedType });
                typeof(frmDesignChordAndDrum).GetMethod("button1_Click", Any).Invoke(frm, new object[] { null, null });

                // a row that has only its name so far previews as an empty note; an error would
                // stop in a message box, so it runs on another thread that must come back
                int row = grid.Rows.Add();
                grid[1, row].Value = "X";
                System.Threading.Thread t = new System.Threading.Thread(() =>
                    typeof(frmDesignChordAndDrum).GetMethod("op_dataGridView1_RowEnter", Any).Invoke(frm, new object[] { row, 1 })) { IsBackground = true };
                t.Start();
                Assert.True(t.Join(10000));
                Assert.Equal("", ((UserControl1)Field(frm, "userControl1x")).LeftDecoratedSound_Symbol);
            }
            Assert.Equal(before, File.ReadAllBytes(lib));
            File.Delete(lib);
        }
    }
}
