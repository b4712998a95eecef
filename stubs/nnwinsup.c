/*
 * Stand-in for nnwinsup.dll, the backup engine's Windows-only client library, which can't be had
 * here. It answers only the six entry points that the library's own code calls:
 * - the message texts: SvcLoadMessage reads a message library, a text file of one
 *   "number<TAB>text" a line, found by its base name in the current folder, then in the folders
 *   on PATH; SvcGetMessagePtr and SvcGetErrorMessagePtr return a loaded text, and
 *   SvcUnloadMessage drops what a group loaded;
 * - the object properties: DtbPutProperty keeps a copy of the bytes put for an object and
 *   property, and DtbGetProperty gives them back when the size asked is the size kept.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

/* error codes, as Svc.cs's cTWERR_ constants */
#define cTWERR_FILE_NOT_FOUND       11
#define cTWERR_INVALID_COMMAND      24
#define cTWERR_INVALID_OBJECT_ID    60

struct message
{
    uint32_t groupId;
    uint32_t number;
    char *text;
    struct message *next;
};

struct property
{
    uint32_t objectId;
    uint32_t propertyId;
    uint32_t size;
    void *data;
    struct property *next;
};

static struct message *messages;
static struct property *properties;

static FILE *OpenMessageLibrary(const char *baseName)
{
    char path[4096];
    const char *folders = getenv("PATH");
    FILE *file = fopen(baseName, "r");

    while (file == NULL && folders != NULL && *folders != '\0')
    {
        int length = (int)strcspn(folders, ":");
        if (length > 0)
        {
            snprintf(path, sizeof path, "%.*s/%s", length, folders, baseName);
            file = fopen(path, "r");
        }
        folders += length + (folders[length] == ':');
    }
    return file;
}

uint32_t SvcLoadMessage(uint32_t groupId, const char *baseName, uint32_t versionId)
{
    char line[4096];
    FILE *file = OpenMessageLibrary(baseName);

    (void)versionId;
    if (file == NULL)
        return cTWERR_FILE_NOT_FOUND;
    while (fgets(line, sizeof line, file) != NULL)
    {
        char *text = strchr(line, '\t');
        struct message *message;

        if (text == NULL)
            continue;
        text++;
        text[strcspn(text, "\r\n")] = '\0';
        message = malloc(sizeof *message);
        message->groupId = groupId;
        message->number = (uint32_t)strtoul(line, NULL, 10);
        message->text = strdup(text);
        message->next = messages;
        messages = message;
    }
    fclose(file);
    return 0;
}

uint32_t SvcUnloadMessage(uint32_t groupId)
{
    struct message **link = &messages;

    while (*link != NULL)
    {
        struct message *message = *link;
        if (message->groupId == groupId)
        {
            *link = message->next;
            free(message->text);
            free(message);
        }
        else
            link = &message->next;
    }
    return 0;
}

const char *SvcGetMessagePtr(uint32_t messageId)
{
    struct message *message;

    for (message = messages; message != NULL; message = message->next)
        if (message->number == messageId)
            return message->text;
    return NULL;
}

const char *SvcGetErrorMessagePtr(uint32_t errorCode)
{
    return SvcGetMessagePtr(errorCode);
}

static struct property *FindProperty(uint32_t objectId, uint32_t propertyId)
{
    struct property *property;

    for (property = properties; property != NULL; property = property->next)
        if (property->objectId == objectId && property->propertyId == propertyId)
            return property;
    return NULL;
}

uint32_t DtbPutProperty(uint32_t hContext, uint32_t objectId, uint32_t propertyId, uint32_t size, const void *data)
{
    struct property *property = FindProperty(objectId, propertyId);

    (void)hContext;
    if (property == NULL)
    {
        property = calloc(1, sizeof *property);
        property->objectId = objectId;
        property->propertyId = propertyId;
        property->next = properties;
        properties = property;
    }
    free(property->data);
    property->data = malloc(size);
    memcpy(property->data, data, size);
    property->size = size;
    return 0;
}

uint32_t DtbGetProperty(uint32_t hContext, uint32_t objectId, uint32_t propertyId, uint32_t size, void *data)
{
    struct property *property = FindProperty(objectId, propertyId);

    (void)hContext;
    if (property == NULL)
        return cTWERR_INVALID_OBJECT_ID;
    if (property->size != size)
        return cTWERR_INVALID_COMMAND;
    memcpy(data, property->data, size);
    return 0;
}
