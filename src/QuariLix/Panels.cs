/*
 * Numbers the app's panels from 1, with the comic panels taking 5 through 11.
 */
namespace QuariLix
{
    public enum Panels
    {
        ROCKSTAR = 1,
        LEGEND = 2,
        SEARCHER = 3,
        VIDEOS = 4,

        COMIC_LILELVIS = 5,
        COMIC_GALTEREN = 6,
        COMIC_COMINGBACK = 7,
        COMIC_SHOWBIZSPY = 8,
        COMIC_THEELVICORPS = 9,
        COMIC_THATNEWSTYLE = 10,
        COMIC_ELVISTHELOVEGOD = 11,

        /// <summary>
        /// Implicitly 12, one past the last panel.
        /// </summary>
        PANELS_MAX
    }
}
