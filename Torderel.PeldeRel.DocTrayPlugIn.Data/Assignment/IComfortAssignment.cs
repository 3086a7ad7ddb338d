/*
 * A comfort assignment: a filing target (area, folder, register, topic) kept for a client.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Assignment
{
    public interface IComfortAssignment
    {
        string YearOfAssignmentAndNumber { get; }

        string Name { get; }

        string YearOfAssessment { get; }

        string TopicRule { get; }
    }
}
