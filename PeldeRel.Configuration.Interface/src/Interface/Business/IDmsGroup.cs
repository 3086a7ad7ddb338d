/*
 * Describes one user group: a numeric id plus a display name, a full name and a description.
 */
namespace PeldeRel.Configuration.Interface.Business
{
  public interface IDmsGroup
  {
    string DisplayName { get; set; }

    string Fullname { get; set; }

    string Description { get; set; }

    int Id { get; set; }
  }
}
