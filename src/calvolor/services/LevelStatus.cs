/*
 * Lists the four states a level can be in.
 */
namespace calvolor.services
{

    public enum LevelStatus
    {
        Opened,
        Closed,
        Complited,
        Developing
    }
}
