/*
 * Contract for showing a note dialog with a given source and reason.
 */
using UnityEngine;

public interface GameDataInf
{
	void showNotePanel(NOTE_FROM from,NOTE_REASON reason,string data="");
}
