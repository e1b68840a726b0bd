/*
 * A Response with no further members, kept as its own type.
 */
namespace update.Crm.Social
{
    public class Feedback: Response
    {
    }
}
