/*
 * A comfort assignment as the data access reads it (see IComfortAssignment): an order of a client.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Assignment
{
    public class ComfortAssignment : IComfortAssignment
    {
        public string YearOfAssignmentAndNumber { get; set; }

        public string Name { get; set; }

        public string YearOfAssessment { get; set; }

        public string TopicRule { get; set; }
    }
}
