/*
 * Chooses whether an existing file is overwritten; the default value, zero, is DoNotOverwrite.
 */
namespace System.IO
{
   public enum FileOverwriteChoice
   {
      DoNotOverwrite = 0,
      Overwrite = 1,
   }
}
