/*
 * Stand-in for the host program's native library CDC.dll, with the exports that ChookInterop.cs
 * declares. The host's own control and machine definition files are binary and can't be read here,
 * so this stand-in reads text files of its own, line by line (see samples/):
 *   a control file holds blocks <Control_Definition type="N" post="P"> ... </Control_Definition>
 *   and <Post_Text type="N" post="P"> ... </Post_Text>, each tag on a line of its own;
 *   a machine definition file holds <Machine_Definition control="path" type="N" post="P"/>.
 * N is the number of the hook's MachineType. Strings are the platform's: UTF-16 on Windows, UTF-8
 * elsewhere; a bool is a 4-byte int.
 */
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#ifdef _WIN32
#include <windows.h>
#include <direct.h>
#define EXPORT __declspec(dllexport)
typedef wchar_t tchar;

static char *utf8(const tchar *s)
{
	int size = WideCharToMultiByte(CP_UTF8, 0, s, -1, NULL, 0, NULL, NULL);
	char *result = malloc(size);
	WideCharToMultiByte(CP_UTF8, 0, s, -1, result, size, NULL, NULL);
	return result;
}

static FILE *open_file(const char *path, const char *mode)
{
	wchar_t widePath[4096], wideMode[8];
	MultiByteToWideChar(CP_UTF8, 0, path, -1, widePath, 4096);
	MultiByteToWideChar(CP_UTF8, 0, mode, -1, wideMode, 8);
	return _wfopen(widePath, wideMode);
}
#else
#include <limits.h>
#include <unistd.h>
#define EXPORT __attribute__((visibility("default")))
typedef char tchar;

static char *utf8(const tchar *s)
{
	return strdup(s);
}

#define open_file fopen
#endif

#define MAX_LINE 8192
#define MAX_PATH_LENGTH 4096
#define DIR_CAPACITY 260

static int logging;

static void log_call(const char *format, ...)
{
	va_list args;
	if (!logging)
	{
		return;
	}

	va_start(args, format);
	fputs("CDC: ", stderr);
	vfprintf(stderr, format, args);
	fputc('\n', stderr);
	va_end(args);
}

/* Copies the value of name="..." in line to value; 0 when the line has no such attribute. */
static int read_attribute(const char *line, const char *name, char *value, size_t size)
{
	char key[64];
	const char *start, *end;
	snprintf(key, sizeof key, " %s=\"", name);
	start = strstr(line, key);
	if (start == NULL)
	{
		return 0;
	}

	start += strlen(key);
	end = strchr(start, '"');
	if (end == NULL || (size_t)(end - start) >= size)
	{
		return 0;
	}

	memcpy(value, start, end - start);
	value[end - start] = '\0';
	return 1;
}

/* Whether the line, leading white space aside, starts with text. */
static int starts_with(const char *line, const char *text)
{
	line += strspn(line, " \t");
	return strncmp(line, text, strlen(text)) == 0;
}

static void write_escaped(FILE *out, const char *text)
{
	for (; *text; text++)
	{
		switch (*text)
		{
		case '&': fputs("&amp;", out); break;
		case '<': fputs("&lt;", out); break;
		case '>': fputs("&gt;", out); break;
		default: fputc(*text, out); break;
		}
	}
}

static void write_list_row(FILE *out, const char *name, const char *type, const char *post)
{
	fputs("<CD><CD_Name>", out);
	write_escaped(out, name);
	fputs("</CD_Name><CD_Type>", out);
	write_escaped(out, type);
	fputs("</CD_Type><PST>", out);
	write_escaped(out, post);
	fputs("</PST></CD>\n", out);
}

/*
 * Writes the lines inside the block <tag type="type" post="post"> of the control file to a new data
 * file at outPath, under an XML declaration and the root Control_Definition. Returns 0 when the
 * control file can't be read or holds no such block.
 */
static int write_block(const char *controlFile, const char *tag, int type, const char *post,
	const char *outPath)
{
	char line[MAX_LINE], start[64], end[64], value[MAX_LINE];
	FILE *in, *out = NULL;
	int found = 0;

	in = open_file(controlFile, "r");
	if (in == NULL)
	{
		return 0;
	}

	snprintf(start, sizeof start, "<%s ", tag);
	snprintf(end, sizeof end, "</%s>", tag);
	while (fgets(line, sizeof line, in) != NULL)
	{
		if (out == NULL)
		{
			if (!found && starts_with(line, start)
				&& read_attribute(line, "type", value, sizeof value) && atoi(value) == type
				&& read_attribute(line, "post", value, sizeof value) && strcmp(value, post) == 0)
			{
				out = open_file(outPath, "w");
				if (out == NULL)
				{
					break;
				}

				fputs("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<Control_Definition>\n", out);
			}
		}
		else if (starts_with(line, end))
		{
			fputs("</Control_Definition>\n", out);
			fclose(out);
			out = NULL;
			found = 1;
		}
		else
		{
			fputs(line, out);
		}
	}

	if (out != NULL)
	{
		/* The block was not closed: end the data file all the same. */
		fputs("</Control_Definition>\n", out);
		fclose(out);
		found = 1;
	}

	fclose(in);
	return found;
}

/* The path of the post text data file: the data file's name with _TEXT before .xml. */
static char *post_text_path(const char *xmlFile)
{
	size_t length = strlen(xmlFile);
	char *path = malloc(length + 6);
	if (length >= 4 && strcmp(xmlFile + length - 4, ".xml") == 0)
	{
		length -= 4;
	}

	memcpy(path, xmlFile, length);
	strcpy(path + length, "_TEXT");
	strcat(path, xmlFile + length);
	return path;
}

EXPORT int InitResDLLs(void)
{
	log_call("InitResDLLs()");
	return 1;
}

EXPORT void EnableLog(int enableLogging)
{
	logging = enableLogging;
	log_call("EnableLog(%d)", enableLogging);
}

/* The host's folder: for the stand-in, the current directory. */
EXPORT int GetCurrentMCDir(tchar *dir)
{
	log_call("GetCurrentMCDir()");
#ifdef _WIN32
	return _wgetcwd(dir, DIR_CAPACITY) != NULL;
#else
	return getcwd(dir, DIR_CAPACITY) != NULL;
#endif
}

/* Stands in for the host's help viewer: prints the help file and the topic id. */
EXPORT void GetDialogHelp(const tchar *helpFileName, int hlpId)
{
	char *file = utf8(helpFileName);
	log_call("GetDialogHelp(%s, %d)", file, hlpId);
	printf("Help: %s, topic %d\n", file, hlpId);
	fflush(stdout);
	free(file);
}

/* Writes the list of the control file's definitions to xmlFile; returns how many there are. */
EXPORT int GetDefinitionsInFile(const tchar *xmlFile, const tchar *controlFile)
{
	char line[MAX_LINE], type[64], post[MAX_LINE];
	char *listPath = utf8(xmlFile), *controlPath = utf8(controlFile);
	FILE *in, *out = NULL;
	int count = 0;

	log_call("GetDefinitionsInFile(%s, %s)", listPath, controlPath);
	in = open_file(controlPath, "r");
	if (in != NULL)
	{
		out = open_file(listPath, "w");
	}

	if (out != NULL)
	{
		fputs("<CD_List>\n", out);
		while (fgets(line, sizeof line, in) != NULL)
		{
			if (starts_with(line, "<Control_Definition ")
				&& read_attribute(line, "type", type, sizeof type)
				&& read_attribute(line, "post", post, sizeof post))
			{
				write_list_row(out, controlPath, type, post);
				count++;
			}
		}

		fputs("</CD_List>\n", out);
		fclose(out);
	}

	if (in != NULL)
	{
		fclose(in);
	}

	free(listPath);
	free(controlPath);
	return count;
}

/*
 * Writes a one-row list for the definition that the machine definition names, with CD_Name the full
 * path of its control file; a relative path is taken from the machine definition's folder.
 */
EXPORT int GetCDefFromMD(const tchar *xmlFile, const tchar *machineDefinitionFile)
{
	char line[MAX_LINE], control[MAX_PATH_LENGTH], type[64], post[MAX_LINE], path[MAX_PATH_LENGTH];
	char *listPath = utf8(xmlFile), *definitionPath = utf8(machineDefinitionFile);
	const char *folderEnd;
	FILE *in, *out;
	int found = 0;

	log_call("GetCDefFromMD(%s, %s)", listPath, definitionPath);
	in = open_file(definitionPath, "r");
	while (in != NULL && !found && fgets(line, sizeof line, in) != NULL)
	{
		found = starts_with(line, "<Machine_Definition ")
			&& read_attribute(line, "control", control, sizeof control)
			&& read_attribute(line, "type", type, sizeof type)
			&& read_attribute(line, "post", post, sizeof post);
	}

	if (found)
	{
		folderEnd = strrchr(definitionPath, '/');
		if (strrchr(definitionPath, '\\') > folderEnd)
		{
			folderEnd = strrchr(definitionPath, '\\');
		}

		if (control[0] == '/' || control[0] == '\\' || control[1] == ':' || folderEnd == NULL)
		{
			snprintf(path, sizeof path, "%s", control);
		}
		else
		{
			snprintf(path, sizeof path, "%.*s%s", (int)(folderEnd - definitionPath + 1), definitionPath, control);
		}

#ifndef _WIN32
		if (realpath(path, line) != NULL)
		{
			snprintf(path, sizeof path, "%s", line);
		}
#endif
		out = open_file(listPath, "w");
		found = out != NULL;
		if (found)
		{
			fputs("<CD_List>\n", out);
			write_list_row(out, path, type, post);
			fputs("</CD_List>\n", out);
			fclose(out);
		}
	}

	if (in != NULL)
	{
		fclose(in);
	}

	free(listPath);
	free(definitionPath);
	return found;
}

/*
 * Writes the definition of that post and type to xmlFile, and its post text to the same name with
 * _TEXT before .xml. Returns 0 when the control file holds no such definition.
 */
EXPORT int CreateXmlFile(const tchar *controlFileIn, const tchar *postFileIn, short controlTypeIn,
	const tchar *xmlFileIn)
{
	char *controlPath = utf8(controlFileIn), *post = utf8(postFileIn), *xmlPath = utf8(xmlFileIn);
	char *textPath = post_text_path(xmlPath);
	int found;

	log_call("CreateXmlFile(%s, %s, %d, %s)", controlPath, post, controlTypeIn, xmlPath);
	found = write_block(controlPath, "Control_Definition", controlTypeIn, post, xmlPath);
	if (found)
	{
		write_block(controlPath, "Post_Text", controlTypeIn, post, textPath);
	}

	free(controlPath);
	free(post);
	free(xmlPath);
	free(textPath);
	return found;
}
