/*
 * Daily task kinds; Claim relies on this numeric order and grouping.
 */
namespace Lantevan.Tools {
	public enum DailyTaskType {
		Enemy_1 = 0,
		Enemy_2 = 1,
		Enemy_3 = 2,
		Enemy_4 = 3,
		Mission_1 = 4,
		Mission_2 = 5,
		Mission_3 = 6,
		Mission_4 = 7,
		Video = 8,
		Offerwall = 9
	}
}
