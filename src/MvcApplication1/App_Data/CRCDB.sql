CREATE TABLE "Roles" ("Id" int PRIMARY KEY, name text);
CREATE TABLE "Users" ("Id" serial PRIMARY KEY, username varchar(20) NOT NULL, password varchar(20) NOT NULL,
    fname varchar(10) NOT NULL, lname varchar(10) NOT NULL, email text NOT NULL, "RID" int NOT NULL REFERENCES "Roles");
INSERT INTO "Roles" VALUES (1, 'admin'), (2, 'teacher'), (3, 'student');
INSERT INTO "Users" (username, password, fname, lname, email, "RID") VALUES ('admin', 'admin', 'admin', 'admin', 'admin@crc.local', 1);
