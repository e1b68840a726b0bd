/*
 * Declares data access for a CRM process update: setup for a vertical, inserts of processes and
 * their dependencies, Commit, Rollback, Cleanup, a database upgrade step and a log call. Order of
 * calls is left to the caller.
 */
namespace update.Configuration.Services.Maintenance.CrmProcessUpdate {
public interface ICrmProcessUpdateDao {
	void Initialize(int verticalId);
    void Commit();
    void Rollback();
    void Cleanup();
    void UpgradeDatabase();
	/// <summary>
	/// The type is passed as a plain int rather than as CrmProcessType.
	/// </summary>
	void InsertProcess(int id, string name, int type, string label, string extraInfo, int verticalId);
	void InsertProcessDependency(int nr, int parentId, int childId, int flags);
	void LogUpgrade(string information);
}
}
