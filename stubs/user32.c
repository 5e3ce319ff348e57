/* Stand-in for the keyboard behind Windows' user32.dll, built as out/user32.dll.so. A key is
   down while its decimal code is listed in the file that USER32_KEYS names, read on each call. */
#include <stdio.h>
#include <stdlib.h>
short GetAsyncKeyState(int key) {
  const char *path = getenv("USER32_KEYS");
  FILE *file = path ? fopen(path, "r") : NULL;
  int code, down = 0;
  if (!file) return 0;
  while (!down && fscanf(file, "%d", &code) == 1) down = code == key;
  fclose(file);
  return down ? (short)0x8000 : 0;
}
