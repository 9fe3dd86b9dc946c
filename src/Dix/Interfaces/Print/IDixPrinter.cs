/*
 * Prints a document file, given by path, in the requested number of copies.
 */
namespace TordeRio.Dix.Interfaces.Print
{
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixPrinter
    {
        void PrintDocument(string browserFile, int numberOfCopies);
    }
}
