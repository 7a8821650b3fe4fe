namespace Microsoft.Office.Interop.Word { public class ApplicationClass {} }
