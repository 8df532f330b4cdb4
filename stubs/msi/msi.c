/* Native stand-in for Windows Installer's msi library: no product is ever installed here. */
int MsiQueryProductState(const void *szProduct)
{
	(void)szProduct;
	return -1; /* INSTALLSTATE_UNKNOWN */
}
