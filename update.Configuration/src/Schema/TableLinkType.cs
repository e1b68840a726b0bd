/*
 * Names how two tables are linked; None is the zero default.
 */
namespace update.Configuration.Schema {
public enum TableLinkType {
    None = 0,
    OneToOne = 1,
    OneToMany = 2
}
}
