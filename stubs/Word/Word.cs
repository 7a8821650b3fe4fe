// Stands in for Microsoft Word (Microsoft.Office.Interop.Word), a host program that is not
// present here. Only what CMD_OUTPUT_TO_WORD (frmMusicTemplate.Commands.cs) calls: it keeps the
// documents and the pictures added to them and reports each on stderr.
using System;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Word
{
    public enum WdOrientation { wdOrientPortrait = 0, wdOrientLandscape = 1 }

    public interface _Application
    {
        bool Visible { get; set; }
        Documents Documents { get; }
        Selection Selection { get; }
    }

    public class ApplicationClass : _Application
    {
        private readonly Documents documents = new Documents();
        public bool Visible { get; set; }
        public Documents Documents { get { return documents; } }
        // The selection is in the document added last.
        public Selection Selection { get { return new Selection(documents.Items[documents.Items.Count - 1]); } }
    }

    public class Documents
    {
        public readonly List<_Document> Items = new List<_Document>();

        /// <summary>
        /// Only the template is read, as text; the other three arguments are ignored and no
        /// template file is opened, unlike Word, which builds the document from the template.
        /// </summary>
        public _Document Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible)
        {
            _Document doc = new _Document(Convert.ToString(Template));
            Items.Add(doc);
            Console.Error.WriteLine("Word: new document from template " + doc.Template);
            return doc;
        }
    }

    public class _Document
    {
        public readonly string Template;
        public readonly PageSetup PageSetup = new PageSetup();
        public readonly InlineShapes InlineShapes = new InlineShapes();
        public _Document(string template) { Template = template; }
    }

    public class PageSetup
    {
        public WdOrientation Orientation = WdOrientation.wdOrientPortrait;
    }

    public class Selection
    {
        private readonly _Document doc;
        public Selection(_Document doc) { this.doc = doc; }
        public InlineShapes InlineShapes { get { return doc.InlineShapes; } }
    }

    public class InlineShape
    {
        public readonly string FileName;
        public InlineShape(string fileName) { FileName = fileName; }
    }

    public class InlineShapes
    {
        public readonly List<InlineShape> Items = new List<InlineShape>();

        /// <summary>
        /// Only the file name is recorded and the file is never read; Word inserts the picture into
        /// the document at the given range.
        /// </summary>
        public InlineShape AddPicture(string FileName, ref object LinkToFile, ref object SaveWithDocument, ref object Range)
        {
            InlineShape shape = new InlineShape(FileName);
            Items.Add(shape);
            Console.Error.WriteLine("Word: picture " + Items.Count + " " + FileName);
            return shape;
        }
    }
}
