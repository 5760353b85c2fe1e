/*
 * Declares one parameterless program upload that reports only its completion.
 */
using System.Threading.Tasks;

namespace EvsaLix.Syvenex.Interfaces
{
    public interface ISyvenexProgramUploader
    {
        Task UploadProgram();
    }
}
