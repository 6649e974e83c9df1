/*
 * Holds the demo's contact-list layout state: a column width, a 150-unit row height, the contacts,
 * their picture textures, a 50-contact render cap and a scroll view.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;
using VoxelBusters.Utility;

namespace VoxelBusters.NativePlugins.Demo
{
	public class AddressBookDemo : NPDisabledFeatureDemo
	{
		#region Fields

		private float							m_eachColumnWidth;
		private float							m_eachRowHeight							= 150f;
		
		private AddressBookContact[]			m_contactsInfo;
		private Texture[]						m_contactPictures;
		private int								m_maxContactsToRender					= 50;
		
		private GUIScrollView					m_contactsScrollView;
		#endregion
	}
}
