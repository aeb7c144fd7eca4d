/*
 * Scheduler job kinds; Report comes first, so Undefined is not the zero default.
 */
namespace QUAVORIX.Admin.StandardForms.Scheduler;

public enum JobType
{
	Report,
	Custom,
	Undefined
}
