/*
 * Status text in three parts; the third defaults to empty.
 */
namespace JTAlert.AdifImport.Models
{
    public record StatusMessage(string Part1, string Part2, string Part3 = "");
}
