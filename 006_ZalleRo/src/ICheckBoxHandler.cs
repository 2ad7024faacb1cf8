/*
 * Receives the row number of a clicked row check box, and the header check box's new state.
 */
namespace ZalleRo {
	public interface ICheckBoxHandler {
		void rowCheckBoxClicked(int rowNumber);
		void headerCheckBoxClicked(bool isChecked);
	}
}
